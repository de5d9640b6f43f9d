/*
 * Shows a text on lbNews, then deactivates its own GameObject 1.5 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

//金币区上方的"+N"提示，显示后自动隐藏，供下次复用

public class RedBoxNews : MonoBehaviour
{
    public Text lbNews;

    public void showNews(string news)
    {
        lbNews.text = news;
        Invoke("HideNews", 1.5f);
    }

    void HideNews()
    {
        gameObject.SetActive(false);
    }
}
