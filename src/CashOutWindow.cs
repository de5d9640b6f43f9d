/*
 * Shows the cash-out tiers and lets the player request a payout for the selected one. OnInit binds
 * every tier button to btnSwitchData and preselects the first tier whose local row has a positive
 * flag. Selecting a tier copies its goods id, money and required video coins into fields, and
 * updateData compares them with the shared balance to choose which cash-out button and progress
 * box to show. btnTixianEvent checks balance, tier and video coins before CashOutToPost sends the
 * request, and both result callbacks refresh the view and reselect the first open tier.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;





public class CashOutWindow : BaseUI
{
    public List<WalletWindow_VideoCashOutButton> cashOutButtons = new List<WalletWindow_VideoCashOutButton>();
    public wallet_ItemHr tipsBox = new wallet_ItemHr();

    /// <summary>
    /// A value of -1 marks the basic tier; btnTixianEvent posts only when the value is above zero.
    /// </summary>
    int goodsid;
    /// <summary>
    /// updateData divides this by 100 before comparing it with RateCash, so 30 is matched against
    /// 0.30.
    /// </summary>
    int cashMoney;
    int needVideo;
    public Text lbCash;
    public Text lbCash2;
    public Text MyVideoCoin;
    public Text NeedVideoCoin;
    public GameObject btnBasicCashOut;
    public GameObject btnPassCashOut;
    /// <summary>
    /// Set by updateData and read by btnTixianEvent, so it reflects the balance at the last refresh
    /// rather than at the click.
    /// </summary>
    bool isEnoughCash = false;
    
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        lbCash.text = BraleTecBasicData.NowScore + "";
        lbCash2.text = "≈" + BraleTecBasicData.RateCash.ToString("0.00") + "元";

    }



    /// <summary>
    /// Callback handed to each button in OnInit; it copies the tier's values, refreshes the view,
    /// then highlights the button by its id.
    /// </summary>
    void btnSwitchData(int btnID, VideoCashOutData args)
    {
        
        cashMoney = args.money;
        goodsid = args.goods_id;
        needVideo = args.video;
        updateData();
        switchButton(btnID);
    }

    void updateData()
    {
        MyVideoCoin.text = BraleTecCashDictiorData.nowVideoCount + "";
        NeedVideoCoin.text = needVideo + "";
        // Example: cashMoney 30 rounds to 0.30, so a RateCash of 0.5 counts as enough and 0.2 does
        // not.
        isEnoughCash = BraleTecBasicData.RateCash >= (float)Math.Round(cashMoney / 100f, 2);
        //是否提现按钮
        if (goodsid == -1)
        {
            // The basic tier shows the basic button whatever the balance; other tiers swap to the
            // pass button once the balance covers the amount.
            btnBasicCashOut.SetActive(true);
            btnPassCashOut.SetActive(false);
        }
        else
        {
            btnBasicCashOut.SetActive(!isEnoughCash);
            btnPassCashOut.SetActive(isEnoughCash);
        }
        //视频币进度条
        if (goodsid != -1 && isEnoughCash)
        {
            tipsBox.gameObject.SetActive(true);
            tipsBox.UpdataData_Video(needVideo);
        }
        else
        {
            tipsBox.gameObject.SetActive(false);
        }
    }



    void switchButton(int btnID)
    {
        for (int i = 0; i < cashOutButtons.Count; i++)
        {
            // Ids are matched 1-based: btnID 1 turns on the first button and turns off the rest.
            cashOutButtons[i].IsOn = btnID == i + 1;
        }
    }

    void switchButton()
    {
        // Same first-open selection as OnInit, but the row values are not copied here; only
        // OnChangeValue is called on the chosen button.
        bool isOpen = false;
        for (int i = 0; i < cashOutButtons.Count; i++)
        {
            object[] row = cashOutButtons[i].UpdateLocalData();
            if (!isOpen && int.Parse(row[0].ToString()) > 0)
            {
                isOpen = true;
                cashOutButtons[i].IsOn = true;
                cashOutButtons[i].OnChangeValue();
            }
            else
            {
                cashOutButtons[i].IsOn = false;
            }
        }
    }

    public void CashOutToPost()
    {
        AsMgr.ins.uploadCash(cashMoney, goodsid, new CallBack(CashOutSucces), new CallBack(CashOutFail));
    }

    void CashOutSucces()
    {
        BraleTecCashDictiorData.SuccessTixian(cashMoney, goodsid, true);
        // updateData runs before switchButton so the view reflects the reduced score before the
        // next open tier is selected.
        BraleTecBasicData.NowScore -= cashMoney * 100;
        updateData();
        switchButton();
    }

    void CashOutFail()
    {
        updateData();
        switchButton();
    }
           



    public void btnTixianEvent()
    {
        //检测余额
        if (isEnoughCash)
        {
            //是否为基本档位，不是则检测视频币
            if (goodsid > 0)
            {
                // Only non-basic tiers check video coins; holding exactly the required count
                // passes.
                if (needVideo > BraleTecCashDictiorData.nowVideoCount)
                {
                    CanvasNewsMgr.ins.showNews("视频币不足， 看视频提升进度");
                    return;
                }

                CashOutToPost();
            }
            else
            {
                CanvasNewsMgr.ins.showNews("先提现上一个档位");
            }

        }
        else
        {
            CanvasNewsMgr.ins.showNews("当前余额不足，无法提现");
        }
    }

    // 开启钱包数据
    public void OpenWalletDataWindow()
    {
        UIMgr.ins.ShowUI(GameUIType.walletData);
    }

    // 打开提示界面
    public void OpenwalletExplainWindow()
    {
        UIMgr.ins.ShowUI(GameUIType.walletExplain);
    }

    protected override void OnShow(params object[] param) {
        updateData();
    }

    protected override void OnHide() {

    }

    protected override void OnInit() {
        
        bool isOpen = false;
        object[] value = null;
        for (int i = 0; i < cashOutButtons.Count; i++) {
            cashOutButtons[i].Init(i, btnSwitchData);
            object[] row = cashOutButtons[i].UpdateLocalData();

            // row[0] is the open flag; [1], [2] and [3] hold goods id, money and video count,
            // parsed further down.
            int flag = int.Parse(row[0].ToString());

            if (!isOpen && flag > 0) {
                isOpen = true;
                cashOutButtons[i].IsOn = true;
                value = row;
            }
            else {
                cashOutButtons[i].IsOn = false;
            }

            
        }
        //所有档位都已提现
        if (value == null)
        {
            return;
        }
        VideoCashOutData data = new VideoCashOutData();
        data.goods_id = int.Parse(value[1].ToString());
        data.money = int.Parse(value[2].ToString());
        data.video = int.Parse(value[3].ToString());

        cashMoney = data.money;
        goodsid = data.goods_id;
        needVideo = data.video;
        updateData();
    }

    protected override void OnAwake() {
        
    }

    protected override void OnDestroy() {
        
    }
}
