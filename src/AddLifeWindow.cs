/*
 * Popup that writes the integer in param[0] as a "+N" label when shown; its other BaseUI hooks do
 * nothing.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

//+5体力窗口

public class AddLifeWindow : BaseUI
{
    public Text lbTips;

    protected override void OnShow(object[] param)
    {
        int count = int.Parse(param[0].ToString());
        lbTips.text = "+" + count;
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
