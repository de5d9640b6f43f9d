/*
 * Shows nothing itself; on show it asks AsMgr for an interstitial ad with a 0.75-second wait, and
 * only when an AsMgr instance exists.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

//提现成功窗口

public class CashOutSuccessWindow : BaseUI
{
    protected override void OnShow(object[] param)
    {
        if (AsMgr.ins)
        {
            AsMgr.ins.showInterstitialAdWaitTime("提现成功", 0.75f);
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
