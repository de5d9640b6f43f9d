/*
 * Congratulates the player on unlocking a new highest level and offers a shortcut that hides this
 * window and opens the cash-out window.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level_CashOutWindow : BaseUI {
    
    public Text lbTitle;
    public Text lbTips;
    protected override void OnShow(params object[] param)
    {
        lbTitle.text = "成功解锁" + BraleTecBasicData.HighestLevel + "级弹球";

        lbTips.text = "可提现" + "<color=#444444>" + 0.3f + "元</color>";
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

    public void gotoCashoutWindow() {
      
        // This window is hidden first, then CashOut opens with no parameters.
        Hide();
        UIMgr.ins.ShowUI(GameUIType.CashOut, null);
    }

}
