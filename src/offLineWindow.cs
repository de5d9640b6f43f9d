/*
 * Offline-earnings popup for HP. OnShow gets the amount from BraleTecOfflineData.OfflineHP and
 * fixes both offers. GetBasic pays the base amount at once, while GetDouble pays four times it
 * only from the rewarded-video callback. Each path then opens AddLife and sends analytics events.
 */
using UnityEngine;
using UnityEngine.UI;

public class offLineWindow : BaseUI
{
    private int basicRewardNum;
    private int doubleRewardNum;

    public Text lbBasicReward;
    public Text lbDoubleReward;


    protected override void OnShow(object[] param)
    {
        int num = BraleTecOfflineData.OfflineHP();
        basicRewardNum = num;
        // The boosted offer is four times the base, so 250 becomes 1000. Both values are stored so
        // the claim pays what was displayed.
        doubleRewardNum = num * 4;

        lbBasicReward.text = "+" + Utils.SwithToString(basicRewardNum);
        lbDoubleReward.text = "+" + Utils.SwithToString(doubleRewardNum);

        AsMgr.ins.statisticalYMEvents("lixian_eject", "1");
    }

    public void GetBasic()
    {
        BraleTecBasicData.PlayerHP += basicRewardNum;
        UIMgr.ins.ShowUI(GameUIType.AddLife, new object[] { basicRewardNum });
        AsMgr.ins.statisticalYMEvents("lixian_common", "1");
        Hide();
    }

    public void GetDouble()
    {
        AsMgr.ins.statisticalYMEvents("lixian_video_click", "1");
        if (AsMgr.ins)
        {
            // Nothing is credited or hidden until the ad callback runs.
            AsMgr.ins.showVideoAd("离线翻倍", new CallBack(
                () =>
                {
                    BraleTecBasicData.PlayerHP += doubleRewardNum;
                    UIMgr.ins.ShowUI(GameUIType.AddLife, new object[] { doubleRewardNum });
                    AsMgr.ins.statisticalYMEvents("lixian_video_success", "1");
                    AsMgr.ins.setTrackingEvent(CostType.OffLine);
                    Hide();
                }
                )
                );

        }
        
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
