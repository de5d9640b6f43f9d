/*
 * A two-state toggle switch: Init sets the starting state and callback without animating, while
 * SwitchState flips the state, reports it to the callback, plays a click sound and slides the knob
 * across.
 */
using UnityEngine;
using UnityEngine.UI;

//滑动按钮控件

public class SlideBtn : MonoBehaviour
{
    CallBack<bool> _cb;
    /// <summary>
    /// This needs at least four entries in the index order given, because Init and SwitchState
    /// index into it directly.
    /// </summary>
    public Sprite[] imgList;//0 BG开 1 BG关 2 滑块开 3 滑块关
    public Image BG;
    public Image Slider;

    public bool isOn;

    public void Init(CallBack<bool> cb, bool on)
    {
        _cb = cb;
        isOn = on;
        if (isOn)
        {
            BG.sprite = imgList[0];
            Slider.sprite = imgList[2];
            // On puts the knob at local x = -25 and off puts it at +25; SwitchState tweens to the
            // same two positions.
            Slider.transform.localPosition = new Vector3(-25, 0, 0);
        }
        else
        {            
            BG.sprite = imgList[1];
            Slider.sprite = imgList[3];
            Slider.transform.localPosition = new Vector3(25, 0, 0);
        }
    }

    public void SwitchState()
    {
        isOn = !isOn;

        if (_cb != null)
        {
            // The callback receives the new state before the sound and visuals change.
            _cb(isOn);
        }

        SoundMgr.ins.PlaySound("click");
        if (isOn)
        {
            Vector3 m_pos = new Vector3(-25, 0, 0);
            BG.sprite = imgList[0];
            Slider.sprite = imgList[2];

            //平滑动画
            iTween.MoveTo(Slider.gameObject, iTween.Hash("position", m_pos, "time", 0.05f, "easetype", iTween.EaseType.linear, "islocal", true));
        }
        else
        {
            Vector3 m_pos = new Vector3(25, 0, 0);
            BG.sprite = imgList[1];
            Slider.sprite = imgList[3];
            iTween.MoveTo(Slider.gameObject, iTween.Hash("position", m_pos, "time", 0.05f, "easetype", iTween.EaseType.linear, "islocal", true));
        }
    }
}
