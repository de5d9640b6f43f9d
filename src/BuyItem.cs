/*
 * Runs a buy button that spends one HP to add a ball to the board, and regenerates HP over time.
 * Update counts waitTime down while HP is below MaxHP, adds one HP whenever it reaches zero,
 * refreshes the HP label and bar, and shows the ad button instead of the level panel once HP is
 * zero or less. BuyItemBall spends HP only when SynthesisMgr accepts the ball and then rerolls the
 * buy level. With no HP left, it offers a rewarded video while the daily count is above zero.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BuyItem : MonoBehaviour
{
    public Text LbPlayerHP;
    public Text LbBuyLevel;
    public Image playerHP_Progress;
    public Image BallIcon;
    public GameObject LevelBG;
    public GameObject AdButton;
    /// <summary>
    /// Seconds left until the next HP point. It is reset to the full interval whenever HP is at
    /// max, so regeneration always restarts from a whole interval.
    /// </summary>
    public float waitTime=BraleTecBasicData.MaxAddHPTime;
    private int buyLevel=1;

    void Start()
    {
        ChangeBtnData();  
    }

    // Update is called once per frame
    void Update()
    {
        if(BraleTecBasicData.PlayerHP<BraleTecBasicData.MaxHP){
            waitTime-=Time.deltaTime;
            // One HP is added per elapsed interval. Any overshoot below zero is thrown away by the
            // reset.
            if(waitTime <= 0){
                BraleTecBasicData.PlayerHP += 1;
                waitTime=BraleTecBasicData.MaxAddHPTime;
            }
        }else{
            waitTime=BraleTecBasicData.MaxAddHPTime;
        }

        ChangeHp();
        
        bool isLevelBtn = BraleTecBasicData.PlayerHP>0;
        LevelBG.SetActive(isLevelBtn);
        AdButton.SetActive(!isLevelBtn);
    }


    public void BuyItemBall(){
        // Guide step 2 moves to step 3 here, so this branch runs only once.
        if (BraleTecBasicData.PlayerGuide == 2)
        {
            BraleTecBasicData.PlayerGuide++;
            NewplayerMaskMgr._Ins.showCircleMask_Move(2,true,true);
            GameEventConter.Instance.ExecuteEvent(GMEventType.WaitBall, null);
        }

        if (BraleTecBasicData.PlayerHP>0)
        {
            // A false result from addNewBall costs no HP and shows a tip instead of rerolling the
            // level.
            int num = SynthesisMgr.ins.addNewBall(buyLevel)?1:0;
            BraleTecBasicData.PlayerHP -= num;
            if(num == 0){
                UIMgr.ins.ShowUI(GameUIType.commonTips,new object[]{"空位不足"});
            }else{
                ChangeBtnData();
            }
        }else{
            // HP and the remaining video count change only inside the ad callback.
            if(BraleTecGetCostData.ADDHP_VideoTime>0){
                if(AsMgr.ins)
                    AsMgr.ins.showVideoAd("增加体力",new CallBack(()=>{
                        BraleTecMissonData.AddMissonNum("视频补充球");
                        BraleTecBasicData.PlayerHP += BraleTecBasicData.AddVideoHP;
                        UIMgr.ins.ShowUI(GameUIType.AddLife,new object[]{BraleTecBasicData.AddVideoHP});
                        BraleTecGetCostData.ADDHP_VideoTime -= 1;
                    }));
            }else{
                CanvasNewsMgr.ins.showNews("今日次数已经用完");
            }
        }
    }

    private void ChangeBtnData(){
        // For example, HighestLevel 12 gives min 8 and max 3, so Random.Range(3, 9) picks 3 to 8.
        // When HighestLevel is 5 or less, min clamps to 1 and the level is always 1. Here max is
        // the lower bound.
        int min=BraleTecBasicData.HighestLevel-4;
        min=min>0?min:1;
        int max = BraleTecBasicData.HighestLevel - 9;
        max = max > 0 ? max : 1;
        int num = 1;
        if(min>1){
            num = UnityEngine.Random.Range(max, min + 1);
        }
        buyLevel=num>0?num:1;

        BraleTecBasicData.calculationNeedGold(buyLevel);
        LbBuyLevel.text = "LV." + buyLevel;

        // The sprite is loaded from Resources/Texture by level number.
        BallIcon.sprite = Resources.Load("Texture/" + buyLevel, typeof(Sprite)) as Sprite;
    }

    #region 体力
    private void ChangeHp(){
        LbPlayerHP.text = BraleTecBasicData.PlayerHP + "/" + BraleTecBasicData.MaxHP;
        if(BraleTecBasicData.PlayerHP>=BraleTecBasicData.MaxHP){
            playerHP_Progress.fillAmount = 1;
        }else{
            // The bar fills toward the next HP point. With MaxAddHPTime 60 and waitTime 15, it is
            // 0.75.
            playerHP_Progress.fillAmount = (BraleTecBasicData.MaxAddHPTime - waitTime) / BraleTecBasicData.MaxAddHPTime;
        }
    }
    #endregion
}
