/*
 * Drives the new-player guide. A static instance spotlights entries of targetList with the tip at
 * the same index in TipsList, and BraleTecBasicData.PlayerGuide records the step. Awake hides the
 * mask. Start shows step 0 when PlayerGuide is 1 and otherwise sets it to 99. nextNewPlayerGuider
 * moves to step 1 with the hand shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewplayerMaskMgr : MonoBehaviour
{
    public static NewplayerMaskMgr _Ins;
    public BasicCircleGuidanceController b_Mask;
    public GameObject TipsParent;
    public Text lbTips;
    /// <summary>
    /// targetList and TipsList are matched by index, and an id is shown only if both lists reach
    /// it.
    /// </summary>
    public List<RectTransform> targetList = new List<RectTransform>();
    public List<string> TipsList = new List<string>();
    public GameObject btnNewPlayer;

    private void Awake()
    {
        _Ins = this;
        closeMask();
    }

	void Start ()
    {
        if (BraleTecBasicData.PlayerGuide == 1)
        {
            btnNewPlayer.gameObject.SetActive(true);
            _Ins.showCircleMask(0, false, true, 0.3f);
        }
        else
        {
            // Any value other than 1 is replaced with 99, and the guide button stays hidden.
            BraleTecBasicData.PlayerGuide = 99;
            btnNewPlayer.gameObject.SetActive(false);
        }
            
    }

    public void nextNewPlayerGuider()
    {
        // Only the call that raises PlayerGuide to 2 shows anything; later calls just keep
        // incrementing it.
        BraleTecBasicData.PlayerGuide++;
        if (BraleTecBasicData.PlayerGuide == 2)
        {
            _Ins.showCircleMask(1, true, true, 0.3f);
            btnNewPlayer.gameObject.SetActive(false);
        }
    }
	
    /// <summary>
    /// 对指定对象圈圈遮罩/新手指引
    /// </summary>
    /// <param name="id"></param>
    /// <param name="isShowHand">是否显示手手</param>
    /// <param name="isPauseGame">是否暂停游戏计时</param>
    /// <param name="timer"></param>
    public void showCircleMask(int id,bool isShowHand, bool isPauseGame = false,float timer = 0.3f)
    {
        // An id past the tip list is ignored and the mask is left as it is, while a missing target
        // closes the mask instead.
        if(id >= TipsList.Count)
        {
            return;
        }
        if(id >= targetList.Count || targetList[id] == null)
        {
            closeMask();
            return;
        }

        if (!TipsList[id].Equals(""))
        {
            TipsParent.SetActive(true);
        }
        else
        {
            TipsParent.SetActive(false);
        }

        b_Mask.gameObject.SetActive(true);

        b_Mask.SetTarget(targetList[id], isShowHand, isPauseGame,  timer);

        lbTips.text = TipsList[id];
    }

    /// <summary>
    /// 对指定对象圈圈遮罩+往复动画
    /// </summary>
    /// <param name="id"></param>
    /// <param name="isShowHand">是否显示手手</param>
    /// <param name="isPauseGame">是否暂停游戏计时</param>
    /// <param name="timer"></param>
    public void showCircleMask_Move(int id, bool isShowHand, bool isPauseGame = false, float timer = 0.3f)
    {
        if (id >= TipsList.Count)
        {
            return;
        }
        if (id >= targetList.Count || targetList[id] == null)
        {
            closeMask();
            return;
        }

        if (!TipsList[id].Equals(""))
        {
            TipsParent.SetActive(true);
        }
        else
        {
            TipsParent.SetActive(false);
        }

        b_Mask.gameObject.SetActive(true);

        b_Mask.SetTarget(targetList[id], isShowHand, isPauseGame, timer);

        // The hand swings between points 100 units in from each side of the target, around its
        // centre. For example, a 400-wide target gives -100 to +100, and a target narrower than
        // 200 reverses the direction of the swing.
        Vector3 pos1 = b_Mask.ImgHand.transform.localPosition;
        pos1.x -= targetList[id].sizeDelta.x / 2;
        pos1.x += 100;
        Vector3 pos2 = b_Mask.ImgHand.transform.localPosition;
        pos2.x += targetList[id].sizeDelta.x / 2;
        pos2.x -= 100;

        b_Mask.ImgHand.transform.localPosition = pos1;
        // The tween jumps back to pos1 every second and has no end.
        iTween.MoveTo
        (b_Mask.ImgHand, iTween.Hash
        (
            "position", pos2,
            "time", 1f,
            "easetype", iTween.EaseType.linear,
            "looptype", iTween.LoopType.loop,
            "islocal", true
        )
        );

        lbTips.text = TipsList[id];
    }

    public void closeMask()
    {
        b_Mask.gameObject.SetActive(false);
        TipsParent.SetActive(false);
    }
}
