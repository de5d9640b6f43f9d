/*
 * Shows a reward popup and credits the reward as soon as it opens. OnShow reads an amount and a
 * CostType. It adds the amount to gold for the six gold-type costs and to the score for every
 * other cost, and records which kind it was in RewardTypeID. GetReward only plays effects for the
 * non-gold kind before closing, and each show counts down a shared interstitial counter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardBoxWindow : BaseUI
{
    public List<Sprite> iconSprite = new List<Sprite>();
    public Text lbTips;
    public Text lbTips2;
    public Image imgRewardIcon;
    public Transform btnTixian;
    
    /// <summary>
    /// 1 for a gold reward, 0 for any other; set by OnShow and read by GetReward.
    /// </summary>
    private int RewardTypeID;

    protected override void OnShow(object[] param)
    {
        // param[0] may be any object whose text is an integer; param[1] must be a boxed CostType
        // or the cast throws.
        int num = int.Parse(param[0].ToString());
        CostType costTypeId = (CostType)param[1];

        if (costTypeId == CostType.miniGoldZone || costTypeId == CostType.middleGoldZone || costTypeId == CostType.bigGoldZone || costTypeId == CostType.TurnTable_Gold || costTypeId == CostType.OffLine || costTypeId==CostType.LevelUp)
        {
            lbTips.text = "获得<color=#FDED0E><size=65>" + Utils.SwithToString(num) + "</size></color>金币";
            lbTips2.text = "";

            BraleTecBasicData.PlayerGold += num;

            imgRewardIcon.sprite = iconSprite[0];
            imgRewardIcon.SetNativeSize();
            RewardTypeID = 1;
        }
        else
        {
            lbTips.text = "获得<color=#FDED0E><size=65>" + num + "</size></color>红包币";

            BraleTecBasicData.NowScore += num;
            lbTips2.text = "领取后余额≈<color=#FDED0E>" + BraleTecBasicData.RateCash.ToString("0.00") + "元</color>";

            imgRewardIcon.sprite = iconSprite[1];
            imgRewardIcon.SetNativeSize();
            RewardTypeID = 0;
        }


        //插屏广告结合获奖
        BraleTecGetCostData.InterNum--;
        // InterNum drops by one per reward shown. Once it goes below zero it is refilled by
        // SetMaxinterNum before the interstitial is requested, so the next request waits until the
        // refilled count runs out.
        if (BraleTecGetCostData.InterNum < 0)
        {
            BraleTecGetCostData.SetMaxinterNum();
            AsMgr.ins.showInterstitialAdWaitTime("获奖界面",0.75f);
        }



    }

    public void GetReward()
    {
        if (RewardTypeID == 0)
        {
            SoundMgr.ins.PlaySound("GetCash");
            CanvasNewsMgr.ins.showRedPack(10,this.btnTixian.position,GameObject.Find("Top_TixianIcon").transform.position);
        }

        Hide();


    }



    protected override void OnHide()
    {
    }


    protected override void OnInit()
    {
    }


    protected override void OnAwake()
    {
    }

    protected override void OnDestroy()
    {
    }
}
