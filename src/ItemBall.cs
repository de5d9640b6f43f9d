/*
 * A draggable ball on the synthesis board. Init sets its level, label, sprite and a new uuid, and
 * caches the Animator. InitForSynthesis also starts it at zero scale, fires Show, and can register
 * it with BallMgr. Dragging reparents it under SynthesisMgr and broadcasts HideAllBall with its
 * level so items react through Hide. ShowAllBall is sent at the end, and the item is handed to
 * SynthesisMgr.onItemEndDrag. HideItem plays the hide animation. After more than 2 seconds in that
 * state, Update shows the item again and raises UnLock_Hecheng.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemBall : BasicItem, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    public Image Img_Item;
    public Image Level_BG;
    public Text LbLevel;
    public GameObject MaskBG;

    private float WaitTime;
    /// <summary>
    /// World-space offset that keeps the ball slightly above the pointer while dragging.
    /// </summary>
    private Vector3 movePoint = new Vector3(0, 0.1f, 0);

    /// <summary>
    /// Set in Init, so Update does nothing until Init has run.
    /// </summary>
    private Animator MyAni;
    void Start()
    {
        MaskBG.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (MyAni != null)
        {
            if (MyAni.GetCurrentAnimatorStateInfo(0).IsName("HideItem"))
            {
                WaitTime += Time.deltaTime;
                // WaitTime grows only while the HideItem state plays. HideItem zeroes it so each
                // hide counts from the start.
                if (WaitTime > 2)
                {
                    WaitTime = 0;
                    MyAni.SetTrigger("Show");
                    UnLock_Hecheng();
                }
            }
        }
    }

    public void Init(int _id,int _level)
    {
        boxID = _id;
        level = _level;
        LbLevel.text = level + "";
        Img_Item.sprite = Resources.Load("Texture/" + level, typeof(Sprite)) as Sprite;
        uuid = System.Guid.NewGuid().ToString();
        MyAni = transform.GetComponent<Animator>();
    }

    public void InitForSynthesis(int _id,int _level,bool isBuild=false)
    {
        Init(_id, _level);
        transform.localScale = Vector3.zero;
        transform.GetComponent<Animator>().SetTrigger("Show");
        
        if (isBuild)
        {
            BallMgr.ins.AddBall(_level, uuid, transform.position);
        }
    }

    public void regressionOldBox()
    {
        // Tweens the local position to the origin over 0.1 seconds. The item lands at the center
        // of whatever parent it has at that moment.
        iTween.MoveTo(gameObject, iTween.Hash("position", Vector3.zero,"time", 0.1f, "islocal", true, 
            "easetype", iTween.EaseType.linear));
    }
    
    /// <summary>
    /// 解锁功能
    /// </summary>
    public void UnLock_Hecheng()
    {
        GameEventConter.Instance.ExecuteEvent(GMEventType.UnLock_Hecheng,new object[]{boxID});
    }

    public void HideItem()
    {
        MyAni.SetTrigger("Hide");
        WaitTime = 0;
    }

    /// <summary>
    /// Items of other levels fade to half alpha. Items of the same level show MaskBG instead.
    /// </summary>
    public override void Hide(int _level)
    {
        if (level != _level)
        {
            Color _color = Color.white;
            _color.a = 0.5f;
            Img_Item.color = _color;
            Level_BG.color = _color;
            LbLevel.color = _color;
        }
        else
        {
            MaskBG.SetActive(true);
        }
        
    }

    /// <summary>
    /// Restores full opacity and removes the mask, undoing either branch of Hide.
    /// </summary>
    public override void Show()
    {
        Color _color = Color.white;
        Img_Item.color = _color;
        Level_BG.color = _color;
        LbLevel.color = _color;
        if(MaskBG.activeSelf)
            MaskBG.SetActive(false);
    }

    #region 拖拽相关代码
    public void OnPointerClick(PointerEventData eventData)
    {
     
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
        // The ball stays under SynthesisMgr until end-drag handling moves it elsewhere.
        transform.SetParent(SynthesisMgr.ins.transform);
        GameEventConter.Instance.ExecuteEvent(GMEventType.HideAllBall, new object[]{level});
        SynthesisMgr.ins.UpdateHand_MaxTime();
    }

    public void OnDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        SetDraggedPosition(eventData);
        GameEventConter.Instance.ExecuteEvent(GMEventType.ShowAllBall);
        SynthesisMgr.ins.onItemEndDrag(this);
        // Scale is restored to 1 after SynthesisMgr has handled the drop.
        transform.localScale = Vector3.one * 1.0f;
    }

    private void SetDraggedPosition(PointerEventData eventData)
    {
        var rt = gameObject.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt,
            eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            rt.position = globalMousePos + movePoint;
        }
    }
    #endregion
}
