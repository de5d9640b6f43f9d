/*
 * Makes an overlay pass clicks through over one target only: as a raycast filter it reports a hit
 * everywhere except inside the target's rectangle.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 遮挡穿透
/// </summary>
public class GuidanceEventPenetrate : MonoBehaviour, ICanvasRaycastFilter
{
    private RectTransform mTagrget;
    public void SetTarget(RectTransform target)
    {
        mTagrget = target;
    }
    #region ICanvasRaycastFilter 接口实现
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // With no target set, the overlay blocks clicks everywhere.
        if (null == mTagrget)
        {
            return true;
        }

        return !RectTransformUtility.RectangleContainsScreenPoint(mTagrget, sp, eventCamera);
    }
    #endregion

}
