/*
 * Shows collection progress as the highest reached level over the maximum, both as text and as a
 * filled bar.
 */
using UnityEngine;
using UnityEngine.UI;


public class IllustratedWindow : BaseUI {

    public Text lbProgressNum;
    public Image lmgProgressBar;

    protected override void OnShow(params object[] param)
    {
        lbProgressNum.text = "当前进度:" + BraleTecBasicData.HighestLevel + "/" + 
            BraleTecBasicData.MaxLevel;
        // The float cast avoids integer division: level 3 of 12 fills 0.25 rather than 0.
        lmgProgressBar.fillAmount = (float)BraleTecBasicData.HighestLevel / 
            BraleTecBasicData.MaxLevel;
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
