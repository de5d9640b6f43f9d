/*
 * Shows a text on lbTips, then deactivates its own GameObject 1.5 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

//通用文字提示（NewsTipsItem），显示后自动隐藏，供下次复用

public class commonTips : MonoBehaviour
{
    public Text lbTips;

    public void showNews(string news)
    {
        lbTips.text = news;
        Invoke("HideNews", 1.5f);
    }

    void HideNews()
    {
        gameObject.SetActive(false);
    }
}
