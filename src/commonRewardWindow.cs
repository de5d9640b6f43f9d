/*
 * Shows a level-up reward for a synthesised or built item and, on either button, fires the
 * SynthesisAni event with that item's data before hiding. OnShow keeps the whole parameter array
 * so the buttons can rebuild the event arguments from it.
 */
using UnityEngine;
using UnityEngine.UI;


public enum commonRewardType
{
    SyntherisLevelUp,
    BuildLevelUp,
    BuildOffLine
}

public class commonRewardWindow : BaseUI {

    public Text lbTips;
    public Text lbBtn;
    public Image Icon;
     commonRewardType ShowType;
    /// <summary>
    /// Kept from OnShow: [0] is the commonRewardType, [1] the item id used for the icon, [2] a
    /// second integer that is passed first to the event.
    /// </summary>
    object[] _param;


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void btnGet()
    {
        // For BuildOffLine neither branch runs, so the window stays open.
        if (ShowType == commonRewardType.SyntherisLevelUp)
        {
            // The event receives param[2], then param[1], then 1 for SyntherisLevelUp or 0 for
            // BuildLevelUp.
            object[] param = new object[] {
                int.Parse(_param[2].ToString()),
                int.Parse(_param[1].ToString()),
                1
            };
            GameEventConter.Instance.ExecuteEvent(GMEventType.SynthesisAni, param);
            Hide();
        }
        else if (ShowType == commonRewardType.BuildLevelUp)
        {
            object[] param = new object[] {
                int.Parse(_param[2].ToString()),
                int.Parse(_param[1].ToString()),
                0
            };
            GameEventConter.Instance.ExecuteEvent(GMEventType.SynthesisAni, param);
            Hide();
        }

    }
    /// <summary>
    /// Closing fires exactly the same event as btnGet before hiding.
    /// </summary>
    public void btnHide()
    {

        if (ShowType == commonRewardType.SyntherisLevelUp)
        {
            object[] param = new object[] {
                int.Parse(_param[2].ToString()),
                int.Parse(_param[1].ToString()),
                1
            };
            GameEventConter.Instance.ExecuteEvent(GMEventType.SynthesisAni, param);
            Hide();
        }
        else if (ShowType == commonRewardType.BuildLevelUp)
        {
            object[] param = new object[] {
                int.Parse(_param[2].ToString()),
                int.Parse(_param[1].ToString()),
                0
            };
            GameEventConter.Instance.ExecuteEvent(GMEventType.SynthesisAni, param);
            Hide();
        }

    }
    protected override void OnShow(params object[] param)
    {
        _param = param;
         ShowType = (commonRewardType)_param[0];

        if (ShowType == commonRewardType.SyntherisLevelUp ||
            ShowType == commonRewardType.BuildLevelUp)
        {
            int id = int.Parse(_param[1].ToString());
            // The icon is loaded from Resources by item id, so id 5 loads Texture/5; BuildOffLine
            // leaves the icon and labels unchanged.
            Icon.sprite = Resources.Load("Texture/" + id, typeof(Sprite)) as Sprite;
            lbTips.text = "弹球等级+1";
            lbBtn.text = "领取弹球";
        }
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
