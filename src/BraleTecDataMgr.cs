/*
 * Holds app-wide flags and platform parameters, and drives the per-module save stores.
 * loading_UserData loads each module in a fixed order, and DataUpdate resets the modules that keep
 * counters. isNewplayerUpload compares the setting_Time stored in PlayerPrefs with the given one
 * and calls DataUpdate when they differ.
 */
using SimpleJson;
using System;
using System.Text;
using TlUtility;
using UnityEngine;

public class BraleTecDataMgr : MonoBehaviour
{
    //方便调试API接口
    public static bool isLocal = false;

    //方便调试获得ID
    public static bool isDemo = false;

    //绿色模式
    public static bool isGreen = false;

    //版本号
    public static string gameVersion;

    //引导状态
    public static int newPlayerGuide = 0;

    //新手引导状态
    public static int getNewPlayerGuide()
    {
        return newPlayerGuide;
    }

    //平台参数初始化
    public static PlatformData myPlatformData = new PlatformData();

    public static string BaiscSetting_dataUrl = "braleTec_QMPPL_BaiscSettingData";

    //部分基础设置数据存储   用缓存防止清除
    public static void WriteSetData(string setting_Time)
    {
        // Writes only when the key is absent, so an existing setting_Time is never overwritten
        // here.
        if (!PlayerPrefs.HasKey(BaiscSetting_dataUrl))
        {
            JsonObject obj = new JsonObject();
            obj.Add("setting_Time", setting_Time);
            string strData = obj.ToString();
            PlayerPrefs.SetString(BaiscSetting_dataUrl, strData);
        }
    }

    //返回的是否是新玩家
    public static bool isNewplayerUpload(string setting_Time)
    {
        string strData;
        // First run: the time is stored and false is returned, so a fresh save triggers no reset.
        if (!PlayerPrefs.HasKey(BaiscSetting_dataUrl))
        {
            JsonObject _obj = new JsonObject();
            _obj.Add("setting_Time", setting_Time);
            strData = _obj.ToString();
            PlayerPrefs.SetString(BaiscSetting_dataUrl, strData);
            return false;
        }
        else
        {
            JsonObject obj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(BaiscSetting_dataUrl));
            if (obj.ContainsKey("setting_Time"))
            {
                string oldTime = obj.GetString("setting_Time");
                // A null stored time is deleted and rewritten through WriteSetData, which writes
                // only because the key was just removed. The counters are then reset.
                if (oldTime == null)
                {
                    PlayerPrefs.DeleteKey(BaiscSetting_dataUrl);
                    WriteSetData(setting_Time);
                    DataUpdate();
                    return true;
                }
                else if (!oldTime.Equals(setting_Time))
                {
                    JsonObject _obj = new JsonObject();
                    _obj.Add("setting_Time", setting_Time);
                    strData = _obj.ToString();
                    PlayerPrefs.SetString(BaiscSetting_dataUrl, strData);
                    DataUpdate();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

    }


    //加载数据
    public static void loading_UserData()
    {
        // Each module reads its own PlayerPrefs key or builds defaults, so this must run before
        // the modules' getters are used.
        BraleTecBasicData.loading_UserData();
        BraleTecCashDictiorData.loading_UserData();
        BraleTecUseInfo.loading_UserData();
        BraleTecMissonData.loading_UserData();
        BraleTecTurnTableData.loading_UserData();
        BraleTecGetCostData.loading_UserData();
        braleTecWalletData.loading_UserData();
        BraleTecSigninData.loading_UserData();
        BraleTecBallData.loading_UserData();
        braleTecOtherData.loading_UserData();
    }
    //over加载数据


    //数据更新
    public static void DataUpdate()
    {
        // Only these five modules reset. Cash-out tiers, wallet, user info, ball and other data
        // keep their values.
        BraleTecBasicData.DataUpdate();       
        BraleTecMissonData.DataUpdate();
        BraleTecTurnTableData.DataUpdate();
        BraleTecGetCostData.DataUpdate();
        BraleTecSigninData.DataUpdate();

    }//over数据更新
}
