/*
 * Shows tip bars, red-packet flight effects and ball-reward tips, reached through the static ins
 * set in Awake. Each tip reuses the first inactive child before instantiating a new NewsTipsItem,
 * so the pool grows only while every existing tip is showing.
 */
using System.Collections;
using UnityEngine;

//游戏场景提示管理：文字提示、红包飞行、球球奖励

public class CanvasNewsMgr : MonoBehaviour
{
    public static CanvasNewsMgr ins;

    public Transform HPReward;  //飞行特效父节点

    void Awake()
    {
        ins = this;
    }

    //显示提示
    public void showNews(string news)
    {
        int childCount = transform.childCount;
        bool have = false;
        for (int i = 0; i < childCount; i++)
        {
            // The first inactive child is reactivated and reused, and the loop stops there.
            if (!transform.GetChild(i).gameObject.activeSelf)
            {
                transform.GetChild(i).gameObject.SetActive(true);
                transform.GetChild(i).GetComponent<commonTips>().showNews(news);
                have = true;
                break;
            }
        }

        if (have)
        {
            return;
        }

        GameObject cloneObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/ItemPrefab/NewsTipsItem"), Vector3.zero, Quaternion.identity);
        // Position and scale are reset after parenting so a new tip starts at the manager's origin
        // at unit scale.
        cloneObj.transform.SetParent(transform);
        cloneObj.transform.localPosition = Vector3.zero;
        cloneObj.transform.localScale = Vector3.one;
        cloneObj.GetComponent<commonTips>().showNews(news);
    }

    //红包飞行
    public void showRedPack(int num, Vector3 StartPos, Vector3 endPos)
    {
        StartCoroutine(ShowRedPack(num, StartPos, endPos));
    }

    IEnumerator ShowRedPack(int num, Vector3 StartPos, Vector3 endPos)
    {
        // One effect starts every 0.01 seconds, all going from StartPos to endPos. A num of 0 or
        // less spawns nothing.
        for (int i = 0; i < num; i++)
        {
            GameObject item = Instantiate(Resources.Load("Prefab/ItemPrefab/HPIcon_effItem")) as GameObject;
            item.transform.SetParent(HPReward);
            item.transform.localPosition = StartPos;
            item.transform.localScale = Vector3.one;
            item.GetComponent<RedPackeffItem>().Mover(StartPos, endPos);
            yield return new WaitForSeconds(0.01f);
        }
    }

    //球球离场，显示获得的奖励
    public void showBallReward(int level, int reward)
    {
        // For level 3 and reward 20, the tip reads "3级球球获得20红包币".
        showNews(level + "级球球获得" + reward + "红包币");
    }
}
