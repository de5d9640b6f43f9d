/*
 * Announces a new highest level with its icon and the level-up HP bonus, then grants that bonus
 * after a rewarded video and hands the amount to the AddLife window.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpWindow : BaseUI {

    public Image basicIcon;
    public Text lbBasicLevel;
    public Text lbbtnHpTips;
    public int addHP = 5;
    protected override void OnShow(params object[] param)
    {
        int basicID = BraleTecBasicData.HighestLevel;

        lbBasicLevel.text = "LV." + BraleTecBasicData.HighestLevel + "";
        lbbtnHpTips.text = "+" + Utils.SwithToString(BraleTecBasicData.GetAddHP(CostType.LevelUp));
        // The sprite is loaded from Resources by level number, so level 7 loads Texture/7.
        basicIcon.sprite = Resources.Load("Texture/" + basicID, typeof(Sprite)) as Sprite;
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

    public void addPlayerHP() {
        AsMgr.ins.showVideoAd("升级领取体力", delegate
        {
            // The bonus is recomputed inside the callback, so it reflects the data at the moment
            // the video ends.
            int hp =  BraleTecBasicData.GetAddHP(CostType.LevelUp);
            BraleTecBasicData.PlayerHP += hp;
            object[] param = new object[] {
                    hp,
                    null
                };
            UIMgr.ins.ShowUI(GameUIType.AddLife, param);
            Hide();
        });  
    }

}
