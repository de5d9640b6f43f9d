/*
 * Plays a reward effect on a board element: Start hides its DragonBones armatures, and ShowEffect
 * restarts them and then acts according to the object's tag. The three gold tags take an HP amount
 * from BraleTecBasicData.GetAddHP, fly that many icons toward the BtnBuy object and show a "+n"
 * label. RewardScore swaps the icon sprite depending on whether BraleTecGetCostData.RedBoxNum is
 * above zero.
 */
using System.Collections;
using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

public class RedBox : MonoBehaviour
{
    public UnityArmatureComponent dragonBones;
    public UnityArmatureComponent GoldDragonBones;
    public Image icon;
    // Start is called before the first frame update
    void Start()
    {
        if (dragonBones != null)
        {
            // The armatures stay hidden until ShowEffect runs, so nothing animates before a
            // reward.
            dragonBones.gameObject.SetActive(false);
        }
        if (GoldDragonBones != null)
        {
            GoldDragonBones.gameObject.SetActive(false);
        }

        if (this.gameObject.tag == "RewardScore" && icon != null)
        {
            // ShowEffect repeats the same sprite choice, so the icon follows RedBoxNum each time
            // the effect plays.
            if (BraleTecGetCostData.RedBoxNum > 0)
            {
                icon.sprite = Resources.Load("Other/Item/daoju5", typeof(Sprite)) as Sprite;
                icon.SetNativeSize();
            }
            else
            {
                icon.sprite = Resources.Load("Other/Item/daoju7", typeof(Sprite)) as Sprite;
                icon.SetNativeSize();
            }
        }
    }

    /// <summary>
    /// Spawns one icon every 0.01 seconds under CanvasNewsMgr.ins.HPReward, each moving from
    /// StartPos to endPos; the big zone gives 2 icons and the other zones 1.
    /// </summary>
    IEnumerator ShowRedPack(int num, Vector3 StartPos, Vector3 endPos)
    {
        for (int i = 0; i < num; i++)
        {
            GameObject item = Instantiate(Resources.Load("Prefab/ItemPrefab/HPIcon_effItem")) as GameObject;
            item.transform.SetParent(CanvasNewsMgr.ins.HPReward.transform);
            item.transform.localPosition = StartPos;
            item.transform.localScale = Vector3.one;
            item.GetComponent<RedPackeffItem>().Mover(StartPos, endPos);
            yield return new WaitForSeconds(0.01f);
        }
    }
    void OnEnable()
    {

    }
    public void ShowEffect()
    {
        if (dragonBones != null)
        {
            // Toggling the object off and then on restarts it before the animation plays; the
            // second argument is the play count, so it plays once.
            dragonBones.gameObject.SetActive(false);
            dragonBones.gameObject.SetActive(true);
            dragonBones.animation.Play("newAnimation", 1);
        }
        if (GoldDragonBones != null)
        {
            SoundMgr.ins.PlaySound("coin");
            GoldDragonBones.gameObject.SetActive(false);
            GoldDragonBones.gameObject.SetActive(true);
            GoldDragonBones.animation.Play("newAnimation", 1);
        }
        if (this.gameObject.tag == "MiniGold")
        {
            int num = BraleTecBasicData.GetAddHP(CostType.miniGoldZone);
            string news = "+" + Utils.SwithToString(num);
            // BtnBuy is looked up by name on every call, so an active object with that name must
            // exist in the scene.
            StartCoroutine(ShowRedPack(num, this.transform.position, GameObject.Find("BtnBuy").transform.position));
            showNews(news);
        }
        else if (this.gameObject.tag == "MiddleGold")
        {
            int num = BraleTecBasicData.GetAddHP(CostType.middleGoldZone);
            string news = "+" + Utils.SwithToString(num);
            StartCoroutine(ShowRedPack(num, this.transform.position, GameObject.Find("BtnBuy").transform.position));
            showNews(news);
        }
        else if (this.gameObject.tag == "BigGold")
        {
            int num = BraleTecBasicData.GetAddHP(CostType.bigGoldZone);
            string news = "+" + Utils.SwithToString(num);
            StartCoroutine(ShowRedPack(num, this.transform.position, GameObject.Find("BtnBuy").transform.position));
            showNews(news);
        }
        else if (this.gameObject.tag == "RewardScore" && icon != null)
        {
            if (BraleTecGetCostData.RedBoxNum > 0)
            {
                icon.sprite = Resources.Load("Other/Item/daoju5", typeof(Sprite)) as Sprite;
                icon.SetNativeSize();
            }
            else
            {
                icon.sprite = Resources.Load("Other/Item/daoju7", typeof(Sprite)) as Sprite;
                icon.SetNativeSize();
            }
        }
    }
    private void showNews(string news)
    {
        // Reuses the first inactive child as the label, so every child that can be inactive here
        // must carry RedBoxNews; a new label is instantiated only when all children are active.
        int t = this.transform.childCount;
        bool isShow = false;
        for (int i = 0; i < t; i++)
        {
            if (this.transform.GetChild(i).gameObject.activeSelf == false)
            {
                this.transform.GetChild(i).gameObject.SetActive(true);
                this.transform.GetChild(i).GetComponent<RedBoxNews>().showNews(news);
                isShow = true;
                break;
            }
        }
        if (isShow)
        {
            return;
        }
        // A new label is placed at the box's local origin with unit scale and becomes a candidate
        // for reuse whenever it is inactive.
        GameObject game = Instantiate(Resources.Load("Prefab/ItemPrefab/RedBoxNews"), Vector3.zero, Quaternion.identity) as GameObject;
        game.transform.SetParent(this.transform);
        game.transform.localPosition = Vector3.zero;
        game.transform.localScale = Vector3.one;
        game.GetComponent<RedBoxNews>().showNews(news);
    }
}
