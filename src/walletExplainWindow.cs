/*
 * Wallet help window whose only action, OpenLogOff, opens the LogOff window and closes this one.
 */
using UnityEngine;

public class walletExplainWindow : BaseUI
{

    public Transform Contect;

    public void OpenLogOff()
    {
        UIMgr.ins.ShowUI(GameUIType.LogOff);
        Hide();
    }

    protected override void OnShow(object[] param)
    {
        Debug.Log("@??__walletExplainWindow__OnShow");
        // Resets the content panel to its local origin so each opening starts from the same
        // position.
        Contect.localPosition = Vector3.zero;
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
