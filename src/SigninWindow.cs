/*
 * Sign-in panel whose child items redraw from BraleTecSigninData on every show and after each
 * sign-in attempt.
 */
using UnityEngine;

public class SigninWindow : BaseUI
{
    public Transform SigninItemBox;



    // Update is called once per frame
    void Update()
    {

    }

    void UpdateAllItem()
    {
        foreach (Transform item in SigninItemBox)
        {
            item.GetComponent<signinItem>().UpdateData();
        }
    }

    public void btnSignin()
    {
        int type = BraleTecSigninData.GetSigninType();
        // Type 0 closes this window and opens GetCost with today's reward under CostType.signin.
        // Types 1 and 2 only show a notice, any other value does nothing, and the items are
        // refreshed in every case.
        switch (type)
        {
            case 0:
                Hide();
                UIMgr.ins.ShowUI(GameUIType.GetCost, new object[] { BraleTecSigninData.TodayRewardNum, CostType.signin });
                break;
            case 1:
                CanvasNewsMgr.ins.showNews("今日已签到");
                break;
            case 2:
                CanvasNewsMgr.ins.showNews("已经获得所有签到奖励");
                break;
        }

        UpdateAllItem();

    }

    protected override void OnShow(object[] param)
    {
        UpdateAllItem();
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
