/*
 * A board item that opens the GetCost UI with a coin amount when clicked. Init stores the box, the
 * cash-out type and a fresh uuid. It also sets level to the negative of the type, so type 1 gives
 * -1.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class ChessPieceCashItem : BasicItem, IPointerClickHandler
{
    private int CashOutType;

    private int cash;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Init(int _id,int _Type)
    {
        boxID = _id;
        CashOutType = _Type;
        level = -CashOutType;
        // Type 1 takes the video amount. Any other type takes the interstitial amount.
        if (CashOutType == 1)
        {
            cash = BraleTecBasicData.GetAddCoin(adType.Video);
        }
        else
        {
            cash = BraleTecBasicData.GetAddCoin(adType.Interstitial);
        }
        uuid = System.Guid.NewGuid().ToString();
    }

    public void OpenChessPieceCash()
    {
        // The type is stored globally before the UI opens.
        BraleTecGetCostData.GetQiPanType = CashOutType;
        UIMgr.ins.ShowUI(GameUIType.GetCost, new object[] {cash, CostType.qiPang, boxID});
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OpenChessPieceCash();
    }
}
