/*
 * Bottom toolbar that refreshes four badges at Start and on every UpdateBottomBox event. Each
 * frame it counts down the shared wallet wait timer and its own quick-merge cooldown. Its buttons
 * open windows, send analytics events and call SynthesisMgr.ins for auto and quick merge. The
 * wallet badge and the wallet button both read waitHongbaoTime, which this Update decreases while
 * the toolbar is active.
 */
using UnityEngine;
using UnityEngine.UI;

//底部工具区

public class CanvasBottomBox : MonoBehaviour
{
    /// <summary>
    /// 签到红点标识
    /// </summary>
    public GameObject RedPoint_Sign;
    /// <summary>
    /// 领红包的红点标识
    /// </summary>
    public GameObject RedPoint_Wallet;
    /// <summary>
    /// 转盘领取红点标识
    /// </summary>
    public GameObject RedPoint_TurnTable;
    /// <summary>
    /// 任务领取的红点标识
    /// </summary>
    public GameObject RedPoint_Misson;

    /// <summary>
    /// 设置签到红点数值
    /// </summary>
    public Text RedPointNum_Sign;
    /// <summary>
    /// 设置领红包红点数值
    /// </summary>
    public Text RedPointNum_Wallet;
    /// <summary>
    /// 设置转盘领取红点数值
    /// </summary>
    public Text RedPointNum_TurnTable;
    /// <summary>
    /// 设置任务红点数值
    /// </summary>
    public Text RedPointNum_Misson;

    /// <summary>
    /// OpenQuick ignores clicks while QuickTime is above zero; Update counts it down to zero.
    /// </summary>
    private float MaxQuickTime = 1f;
    private float QuickTime;

    //初始化
    private void Start()
    {
        UpDataRedPoint();
        GameEventConter.Instance.AddEvent(GMEventType.UpdateBottomBox, UpDataRedPoint);
    }

    private void OnDestroy()
    {
        GameEventConter.Instance.RemoveEvent(GMEventType.UpdateBottomBox, UpDataRedPoint);
    }

    //红包等待及快速合成计时器
    private void Update()
    {
        // Clamped to exactly zero so the <= 0 checks in UpDataRedPoint and OpenWallet pass once
        // the wait ends.
        if (BraleTecOfflineData.waitHongbaoTime > 0)
        {
            BraleTecOfflineData.waitHongbaoTime -= Time.deltaTime;
            if (BraleTecOfflineData.waitHongbaoTime < 0)
            {
                BraleTecOfflineData.waitHongbaoTime = 0;
            }
        }

        if (QuickTime > 0f)
        {
            QuickTime -= Time.deltaTime;
            if (QuickTime < 0f)
            {
                QuickTime = 0f;
            }
        }
    }

    //刷新坐下角工具区域UI
    public void UpDataRedPoint(object[] args = null)
    {
        // The sign-in badge shows when GetSigninType returns 0, and its number is always 1.
        RedPoint_Sign.SetActive(BraleTecSigninData.GetSigninType() == 0);
        RedPointNum_Sign.text = "1";

        // The wallet badge needs rewards left and a finished wait.
        RedPoint_Wallet.SetActive(BraleTecGetCostData.HongbaoNum > 0 && BraleTecOfflineData.waitHongbaoTime <= 0f);
        RedPointNum_Wallet.text = "1";

        RedPoint_TurnTable.SetActive(BraleTecTurnTableData.TurnTable_ADCoin > 0);
        // The badge shows only when ad spins remain, but its number adds ad and free spins.
        RedPointNum_TurnTable.text = (BraleTecTurnTableData.TurnTable_ADCoin + BraleTecTurnTableData.TurnTable_FreeCoin).ToString();

        RedPoint_Misson.SetActive(BraleTecMissonData.haveComplete() > 0);
        RedPointNum_Misson.text = BraleTecMissonData.haveComplete().ToString();
    }

    //打开分红界面
    public void OpenLevelCastOut()
    {
        UIMgr.ins.ShowUI(GameUIType.Dividents, null);
    }

    //打开钱袋界面
    public void OpenWallet()
    {
        // No rewards left shows a come-back message, a running wait shows the seconds rounded up
        // (2.3 shows 3), and otherwise a GetCost window opens with the video coin amount.
        if (BraleTecGetCostData.HongbaoNum > 0)
        {
            if (BraleTecOfflineData.waitHongbaoTime > 0)
            {
                CanvasNewsMgr.ins.showNews(Mathf.CeilToInt(BraleTecOfflineData.waitHongbaoTime) + "秒之后可领取");
            }
            else
            {
                object[] param = new object[2];
                param[0] = BraleTecBasicData.GetAddCoin(adType.Video);
                param[1] = CostType.lihongBao;
                UIMgr.ins.ShowUI(GameUIType.GetCost, param);
            }
        }
        else
        {
            CanvasNewsMgr.ins.showNews("请明日再来!");
        }
        AsMgr.ins.statisticalYMEvents("mian_click", "领红包");
    }

    //打开每日礼包界面
    public void OpenEveryDay()
    {
    }

    //打开任务界面
    public void OpenMission()
    {
        AsMgr.ins.statisticalYMEvents("renwu_click", "1");
        UIMgr.ins.ShowUI(GameUIType.Misson, null);
        AsMgr.ins.statisticalYMEvents("mian_click", "任务");
    }

    //转盘打开
    public void OpenTurnTableWindow()
    {
        AsMgr.ins.statisticalYMEvents("zhuanpan_click", "1");
        UIMgr.ins.ShowUI(GameUIType.turnTable, null);
        AsMgr.ins.statisticalYMEvents("mian_click", "转盘");
    }

    //打开签到界面
    public void OpenIllustratedWindow()
    {
        AsMgr.ins.statisticalYMEvents("tujian_click", "1");
        UIMgr.ins.ShowUI(GameUIType.signin, null);
        AsMgr.ins.statisticalYMEvents("mian_click", "签到");
    }

    //打开自动合成
    public void OpenAuto()
    {
        Debug.Log("@__OpenAuto_");
        SynthesisMgr.ins.OpenAutoSynthesis();
    }

    //开启快速合成
    public void OpenQuick()
    {
        if (QuickTime > 0f)
        {
            return;
        }
        QuickTime = MaxQuickTime;
        AsMgr.ins.statisticalYMEvents("kuaisuhecheng_click", "1");
        SynthesisMgr.ins.OpenQuick();
    }
}
