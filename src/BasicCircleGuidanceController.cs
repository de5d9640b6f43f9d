/*
 * Spotlights one UI target by placing a child named mask and a hand icon over it. SetTarget
 * measures the target in the CanvasMask canvas and hands it to GuidanceEventPenetrate so touches
 * reach it. It then shrinks the mask from ten times its final size to 1.25 times the target's
 * width and height. The shrink runs per frame in Update, or in an unscaled-time coroutine when
 * isPauseGame is set. ClearTaget stops the Update shrink.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 圆形区域遮罩
/// </summary>
[RequireComponent(typeof(Animator))]
public class BasicCircleGuidanceController : MonoBehaviour
{

    public RectTransform Target;

    public GameObject ImgHand;
    private Transform mask;
    GuidanceEventPenetrate _eventPenetrate;


    /// <summary>
    /// These are the final mask width and height in canvas units; the current values start ten
    /// times larger and converge toward them.
    /// </summary>
    private float _targetOffsetX = 0f;
    private float _targetOffsetY = 0f;
    private float _currentOffsetX = 0f;
    private float _currentOffsetY = 0f;
    private float _shrinkVelocityX = 0f;
    private float _shrinkVelocityY = 0f;
    private Vector3[] _corners = new Vector3[4];
    /// <summary>
    /// Used as SmoothDamp's smoothing time in Update and as the fixed length of the coroutine.
    /// </summary>
    private float _shrinkTime = 0.5f;

    Coroutine mShink = null;

    private bool isPauseGame = false;
    private float _shrinkVelocity = 0f;

    private Vector2 WorldToCanvasPos(Canvas canvas, Vector3 world)
    {
        Vector2 position;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, world, canvas.GetComponent<Camera>(), out position);
        return position;
    }

    public void SetTarget(RectTransform target, bool isShowHand, bool isPauseGame, float timer = 0.5f)
    {
        this.isPauseGame = isPauseGame;
        Target = target;
        _shrinkTime = timer;
        ImgHand.SetActive(isShowHand);
        mask = transform.Find("mask");
        mask.position = target.position;
        ImgHand.transform.position = target.position;

        RectTransform maskRect = mask.GetComponent<RectTransform>();

        _eventPenetrate = GetComponent<GuidanceEventPenetrate>();
        if (null != _eventPenetrate)
        {
            _eventPenetrate.SetTarget(Target);
        }

        Canvas mCanvas = GameObject.Find("CanvasMask").GetComponent<Canvas>();

        Target.GetWorldCorners(_corners);

        // Corners 0, 1 and 3 are bottom-left, top-left and bottom-right, so these distances are
        // the target's width and height. For example, a 100×40 target gives 125×50.
        _targetOffsetX = Vector2.Distance(WorldToCanvasPos(mCanvas, _corners[0]), WorldToCanvasPos(mCanvas, _corners[3])) / 2 * 2.5f;
        _targetOffsetY = Vector2.Distance(WorldToCanvasPos(mCanvas, _corners[0]), WorldToCanvasPos(mCanvas, _corners[1])) / 2 * 2.5f;

        _currentOffsetX = _targetOffsetX * 10;
        _currentOffsetY = _targetOffsetY * 10;

        maskRect.sizeDelta = new Vector2(_targetOffsetX, _targetOffsetY);

        // Stopping the previous coroutine keeps two shrinks from writing the size at the same
        // time.
        if (null != mShink)
        {
            StopCoroutine(mShink);
        }
        if (isPauseGame)
        {
            mShink = StartCoroutine(StartShink());
        }
    }

    IEnumerator StartShink()
    {
        float _lengthX = _currentOffsetX - _targetOffsetX;
        float _lengthY = _currentOffsetY - _targetOffsetY;

        // Unscaled time keeps the shrink running even when Time.timeScale is zero.
        for (float i = 0; i < _shrinkTime; i += Time.unscaledDeltaTime)
        {
            float proportion = i / _shrinkTime;
            if (proportion >= 1f)
            {
                proportion = 1f;
            }
            // Linear from the enlarged size toward the target. The loop exits before the
            // proportion reaches 1, so the assignment after it snaps to the exact size.
            float curX = _currentOffsetX - _lengthX * proportion;
            float curY = _currentOffsetY - _lengthY * proportion;

            Vector2 vec = new Vector2(curX, curY);

            mask.GetComponent<RectTransform>().sizeDelta = vec;

            yield return 0;
        }

        mask.GetComponent<RectTransform>().sizeDelta = new Vector2(_targetOffsetX, _targetOffsetY);
    }

    private void Update()
    {
        // In pause mode the coroutine owns the size, so Update does nothing.
        if(isPauseGame)
        {
            return;
        }
        if(null==Target)
        {
            return;
        }
        if (null == mask)
        {
            return;
        }

        RectTransform maskRect = mask.GetComponent<RectTransform>();

        float curX = Mathf.SmoothDamp(_currentOffsetX, _targetOffsetX, ref _shrinkVelocityX, _shrinkTime);
        if (!Mathf.Approximately(curX, _currentOffsetX))
        {
            _currentOffsetX = curX;
        }

        float curY = Mathf.SmoothDamp(_currentOffsetY, _targetOffsetY, ref _shrinkVelocityY, _shrinkTime);
        if (!Mathf.Approximately(curY, _currentOffsetY))
        {
            _currentOffsetY = curY;
        }
        maskRect.sizeDelta = new Vector2(_currentOffsetX, _currentOffsetY);
    }

    //包尾一定要执行
    public void ClearTaget()
    {
        Target = null;
    }

}
