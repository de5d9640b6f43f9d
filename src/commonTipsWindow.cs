/*
 * Shows the text of its first parameter as a tip; param[0] must be non-null or ToString throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class commonTipsWindow : BaseUI {

    public Text lbTips;

    protected override void OnShow(params object[] param)
    {
        lbTips.text = param[0].ToString();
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
