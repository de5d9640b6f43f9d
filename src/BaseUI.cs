/*
 * Abstract base for windows. Show and Hide set the object active or inactive before calling their
 * hooks, Awake forwards to OnAwake, and UIInit calls OnInit once.
 */
using UnityEngine;

//窗口基类，所有窗口继承此类，由UIMgr统一创建、显示、隐藏

public abstract class BaseUI : MonoBehaviour
{
    protected void Awake()
    {
        OnAwake();
    }

    //UIMgr创建窗口后调用一次
    public void UIInit()
    {
        OnInit();
    }

    //显示窗口
    public void Show(object[] param = null)
    {
        gameObject.SetActive(true);
        OnShow(param);
    }

    //隐藏窗口
    public void Hide()
    {
        gameObject.SetActive(false);
        OnHide();
    }

    protected abstract void OnShow(object[] param);

    protected abstract void OnHide();

    protected abstract void OnInit();

    protected abstract void OnAwake();

    protected abstract void OnDestroy();
}
