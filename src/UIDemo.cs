/*
 * Empty BaseUI subclass: all five lifecycle overrides do nothing, so it relies only on base class
 * behaviour.
 */
using UnityEngine;

public class UIDemo : BaseUI
{
    protected override void OnShow(object[] param)
    {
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
