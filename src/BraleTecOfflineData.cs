/*
 * Keeps the time of the last save and, on load, turns the gap until now into whole offline
 * minutes. Those minutes drive a reward window, a gold reward and an HP reward. loading_UserData
 * must run before isShowWindow, OfflineReward or OfflineHP, because readData sets the minute count
 * they read. writeData stamps the current time so that the next load can measure the gap.
 */
using System;
using SimpleJson;
using UnityEngine;

public class BraleTecOfflineData : MonoBehaviour
{

    //游戏数据  的  本地存储路径
    static string dataUrl = "braleTec_SynthesisBall_OffLine_Data";


    public static OfflineData myData = new OfflineData();

    //当前等待红包领取  计时
    public static float waitHongbaoTime = 0;

    public static float waitMaxHongbaoTime = 300;

    static long intervalTime = 0;
    static int intervalMinute = 0;

    //读取本地保存数据
    public static void loading_UserData()
    {
        if (PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
        {
            readData();
            return;
        }

        myData = new OfflineData();
        //新用户（注销后重新登录）没有红包等待
        waitHongbaoTime = 0;

    }
    /// <summary>
    /// 读取josn数据，
    /// 读取数据格式是事先约定好的，如果换了游戏，那这套不适用了
    /// </summary>
    static void readData()
    {
        JsonObject my_jsonObj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl));

        if (my_jsonObj.ContainsKey("GameOverTime"))
        {
            myData.GameOverTime = my_jsonObj.GetLong("GameOverTime");
        }
        // ToFileTime counts in 100-nanosecond units, the same size as a TimeSpan tick, so the
        // difference converts directly. If the key was absent, GameOverTime keeps its current
        // value (-1 on a fresh object), which gives a very large gap.
        intervalTime = (DateTime.Now.ToFileTime() - myData.GameOverTime);
        TimeSpan new_date = TimeSpan.FromTicks(intervalTime);
        // A negative gap, such as after the clock was set backwards, counts as 0 minutes.
        intervalMinute = new_date.TotalMinutes > 0 ? (int)new_date.TotalMinutes : 0;

        //当前等待红包领取
        if (my_jsonObj.ContainsKey("waitHongbaoTime"))
        {
            waitHongbaoTime = my_jsonObj.GetLong("waitHongbaoTime");
        }
    }
    //保存josn数据
    public static void writeData()
    {
        JsonObject my_jsonObj = new JsonObject();

        myData.GameOverTime = DateTime.Now.ToFileTime();
        my_jsonObj.Add("GameOverTime", myData.GameOverTime);

        //当前等待红包领取
        my_jsonObj.Add("waitHongbaoTime", waitHongbaoTime);

        string outputJsonStr = my_jsonObj.ToString();
        PlayerPrefs.SetString(dataUrl, outputJsonStr);

    }

    public static bool isShowWindow()
    {
        bool isShow = false;

        if (intervalMinute >= 4)
        {
            isShow = true;
        }

        return isShow;
    }

    public static int OfflineReward()
    {
        return BraleTecBasicData.getOfflineGold(intervalMinute > 20 ? 20 : intervalMinute);
    }

    public static int OfflineHP()
    {
        // Minutes are capped at 20 and then divided by 4 with truncation: 13 minutes gives 3, and
        // 25 minutes gives 20/4 = 5.
        return (intervalMinute > 20 ? 20 : intervalMinute)/4;
    }
}

public class OfflineData
{
    //关掉界面的时间
    public long GameOverTime = -1;
}
