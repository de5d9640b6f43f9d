/*
 * Maps each GameUIType to the prefab name that UIMgr uses both as the Resources path under
 * Prefab/UIPrefab and as its cache key.
 */
using UnityEngine;

public class UIType : MonoBehaviour
{

    //每添加一个UI都需要在这里配置 包括路径名称 
    public static string UIName(GameUIType type)
    {
        // Returned for any GameUIType not listed below. UIMgr then looks for
        // Prefab/UIPrefab/default and only logs if no such prefab exists.
        string BaseUiName = "default";
        switch (type)
        {
            case GameUIType.levelUp:
                BaseUiName = "LevelUpWindow";
                break;

            case GameUIType.cashWindow:
                BaseUiName = "CashWindow";
                break;
            case GameUIType.turnTable:
                // Names are used as is in the load path, so casing such as the lower-case start
                // here has to equal the prefab file name.
                BaseUiName = "turnTableWindow";
                break;

            case GameUIType.levelCashOut:
                BaseUiName = "Level_CashOutWindow";
                break;

            case GameUIType.Dividents:
                BaseUiName = "DividentsWindow";
                break;

            case GameUIType.RewardBox:
                BaseUiName = "RewardBoxWindow";
                break;

            case GameUIType.AddLife:
                BaseUiName = "AddLifeWindow";
                break;

            case GameUIType.Misson:
                BaseUiName = "missonWindow";
                break;

            case GameUIType.GetCost:
                // GetCost is opened by the sign-in, mission and turntable windows, each passing an
                // amount and a CostType.
                BaseUiName = "GetCostWindow";
                break;

            case GameUIType.CashOut:
                BaseUiName = "CashOutWindow";
                break;

            case GameUIType.walletData:
                BaseUiName = "walletDataWindow";
                break;

            case GameUIType.walletExplain:
                BaseUiName = "walletExplainWindow";
                break;

            case GameUIType.Setting:
                BaseUiName = "SettingWindow";
                break;

            case GameUIType.Illustrated:
                BaseUiName = "IllustratedWindow";
                break;


            case GameUIType.OffLine:
                BaseUiName = "offLineWindow";
                break;


            case GameUIType.commonReward:
                BaseUiName = "commonRewardWindow";
                break;

            case GameUIType.signin:
                BaseUiName = "SigninWindow";
                break;

            case GameUIType.LogOff:
                BaseUiName = "LogOffWindow";
                break;

            case GameUIType.CashOutSuccess:
                BaseUiName = "CashOutSuccessWindow";
                break;

           case GameUIType.commonTips:
                BaseUiName = "commonTipsWindow";
                break;



        }
        return BaseUiName;
    }
}
