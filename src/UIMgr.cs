/*
 * Singleton that opens, hides and caches BaseUI windows as its own children. ShowUI resolves a
 * prefab name through UIType.UIName and reuses a cached instance when one exists. Otherwise it
 * loads Prefab/UIPrefab/<name> from Resources, parents it here, and calls UIInit before Show. The
 * same name keys the BaseUIs dictionary, so every lookup depends on UIType's mapping. Start
 * destroys whatever children the scene began with.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMgr : MonoBehaviour
{
    private static UIMgr _ins;
    public static UIMgr ins;
    private Dictionary<string, BaseUI> BaseUIs = new Dictionary<string, BaseUI>();


    private void Awake()
    {
        ins = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        ClearUI();
    }

    // Update is called once per frame
    void Update()
    {
    }

    //显示窗口
    public void ShowUI(GameUIType type, object[] param = null)
    {
        BaseUI baseUI = null;
        string UIName = UIType.UIName(type);
        if (BaseUIs.TryGetValue(UIName, out baseUI))
        {
          //  唤醒UI
            baseUI.Show(param);
        }
        else
        {
            baseUI = Resources.Load("Prefab/UIPrefab/" + UIName, typeof(BaseUI)) as BaseUI;
            if (baseUI)
            {
                baseUI = Instantiate(baseUI);
                BaseUIs.Add(UIName, baseUI);
                baseUI.transform.SetParent(transform);
                baseUI.transform.localPosition = Vector3.zero;
                baseUI.transform.localScale = Vector3.one;
                baseUI.UIInit();
                baseUI.Show(param);
            }
            else
            {
                // When no prefab is found only a log line is written; baseUI stays null, so the
                // reorder below is skipped.
                Debug.Log("#####[UI：+" + UIName + "+缺失]");
            }
        }

        if (baseUI != null)
        {
            // Moving the window to the last sibling index draws it over every other window under
            // this manager.
            int MgrSize = this.transform.childCount - 1;
            baseUI.transform.SetSiblingIndex(MgrSize);
        }
    }

    //是否有窗口打开
    public bool ActiveSelfUI(GameUIType type)
    {
        BaseUI baseUI = null;
        string UIName = UIType.UIName(type);

        if(BaseUIs.TryGetValue(UIName,out baseUI))
        {
            return baseUI.gameObject.activeSelf;
        }

        return false;

    }


    //是否有窗口打开
    public bool IsAnyUIOpen()
    {
        // Checks every child, including windows dropped from the cache by RemoveUI.
        bool f = false;
        for (int i = 0; i < this.transform.childCount; i++)
        {
            if(this.transform.GetChild(i).gameObject.activeSelf)
            {
                f = true;
                break;
            }
        }

        return f;

    }

    //隐藏
    public void HideUI(GameUIType type)
    {
        BaseUI baseUI = null;
        string UIName = UIType.UIName(type);

        if (BaseUIs.TryGetValue(UIName, out baseUI))
        {
            baseUI.Hide();
        }
    }

    //移除某个UI
    public void RemoveUI(GameUIType type)
    {
        BaseUI baseUI = null;
        string UIName = UIType.UIName(type);

        if (BaseUIs.TryGetValue(UIName, out baseUI))
        {
            // The GameObject is hidden but not destroyed; a later ShowUI for this type
            // instantiates a fresh copy beside it.
            baseUI.Hide();
            BaseUIs.Remove(UIName);
        }
    }

    //移除所有内容
    public void ClearUI()
    {
        BaseUIs.Clear();

        for (int i = 0; i < this.transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount and the child indices
            // stay stable during this loop.
            UnityEngine.GameObject.Destroy(this.transform.GetChild(i).gameObject);
        }
    }
}
