/*
 * Tracks daily sign-in progress against a reward table loaded from the Json/signin resource.
 * loading_UserData resets the day to 1, rebuilds SigninList from that table and then overlays any
 * saved progress. DataUpdate moves to the next day only when today's reward was claimed, and
 * CompleteSignin marks today's entry claimed. siginDay is matched against entry ids, and every
 * state change is saved to PlayerPrefs as one JSON object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SimpleJson;
using UnityEngine;

/// <summary>
/// 签到数据本地化
/// </summary>
public class BraleTecSigninData : MonoBehaviour
{
    //游戏数据  的  本地存储路径
    static string dataUrl = "braleTec_SynthesisBall_Signin_Data";

    public static List<SigninData> SigninList = new List<SigninData>();

    static string localData_Url = "Json/signin";

    static int siginDay = 1;
    public static int SigninToday
    {
        get {return siginDay;}
    }

    //当天是否已经领取过，0未领取，1领取
    static int signinPass = 0;

    //读取本地保存数据
    public static void loading_UserData()
    {
        //新用户（注销后重新登录）从第一天签到
        siginDay = 1;
        signinPass = 0;
        // The table is loaded before readData because the saved claim flags are copied onto these
        // entries rather than kept as a list of their own.
        initData();
        if (PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
        {
            readData();
        }
    }

    public static void DataUpdate()
    {
        // A day that was never claimed does not advance: with siginDay 3 and signinPass 0 the day
        // stays 3, and with signinPass 1 it becomes 4.
        if (signinPass != 0)
        {
            siginDay++;
        }
        signinPass = 0;

        writeData();
    }

    static void initData()
    {
        JsonArray my_jsonCustomObj = JsonMgr.DataManagerDeserializeArray(localData_Url);
        List<SigninData> m_list = new List<SigninData>();
        foreach (JsonObject m_jsonObj in my_jsonCustomObj)
        {
            SigninData m_gmob = new SigninData();

            m_gmob.id = m_jsonObj.GetInt("id");
            m_gmob.name = m_jsonObj.GetString("name");
            m_gmob.rewardNum = m_jsonObj.GetInt("num");
            m_list.Add(m_gmob);
        }
        SigninList = m_list;
    }
    static void readData()
    {
        JsonObject my_jsonObj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl));

        List<SigninData> dataList = new List<SigninData>();

        //游戏数据
        if (my_jsonObj.ContainsKey("SigninList"))
        {
            JsonArray my_jsonCustomObj = my_jsonObj.GetJsonArray("SigninList");
            foreach (JsonObject m_jsonObj in my_jsonCustomObj)
            {
                SigninData data = new SigninData();
                data.id = m_jsonObj.GetInt("id");
                data.name = m_jsonObj.GetString("name");
                data.rewardNum = m_jsonObj.GetInt("rewardNum");
                data.pass = m_jsonObj.GetInt("pass");

                dataList.Add(data);
            }
        }
        if (my_jsonObj.ContainsKey("siginDay"))
        {
            siginDay = my_jsonObj.GetInt("siginDay");
        }
        if (my_jsonObj.ContainsKey("signinPass"))
        {
            signinPass = my_jsonObj.GetInt("signinPass");
        }

        foreach (SigninData data in SigninList)
        {
            // Saved entries are matched by name, not id. Only the pass flag is copied, so id and
            // rewardNum always come from the table, and a saved name missing from the table is
            // dropped.
            SigninData tdata = dataList.Find(signinData => signinData.name == data.name);
            if (tdata != null)
            {
                data.pass = tdata.pass;
            }
        }
    }

    //保存josn数据
    static void writeData()
    {
        JsonObject my_jsonObj = new JsonObject();
        JsonArray listArray = new JsonArray();

        my_jsonObj.Add("siginDay", siginDay);
        my_jsonObj.Add("signinPass", signinPass);

        foreach (SigninData data in SigninList)
        {
            JsonObject item = new JsonObject();
            item.Add("id", data.id);
            item.Add("name", data.name);
            item.Add("rewardNum", data.rewardNum);
            item.Add("pass", data.pass);
            listArray.Add(item);
        }
        my_jsonObj.Add("SigninList", listArray);

        string outputJsonStr = my_jsonObj.ToString();
        PlayerPrefs.SetString(dataUrl, outputJsonStr);
    }

    /// <summary>
    /// Returns the first entry with the given id, or null when none matches or the list is empty.
    /// </summary>
    public static SigninData GetDataForID(int id)
    {
        SigninData data = null;

        foreach (SigninData signin in SigninList)
        {
            data = SigninList.Find(signinData => signinData.id == id);
        }
        return data;
    }

    //签到 今天状态
    //状态
    //0，未签到；
    //1，已签到，未完成;
    //2，历史签到
    public static int GetSigninType()
    {
        int siginType = 0;

        //点击的是历史任务
        if (siginDay > SigninList.Count)
        {
            siginType = 2;
        }
        else
        {
            //点击的是今天任务
            if (signinPass == 0)
            {
                siginType = 0;
            }
            else
            {
                siginType = 1;
            }
        }
        return siginType;
    }

    public static int TodayRewardNum
    {
        get
        {
            // Stays 0 when no entry's id equals the current day.
            int todayNum = 0;
            for (int i = 0; i < SigninList.Count; i++)
            {
                if (SigninList[i].id == siginDay)
                {
                    todayNum = SigninList[i].rewardNum;
                    break;
                }
            }
            return todayNum;
        }
    }

    public static void CompleteSignin()
    {
        for (int i = 0; i < SigninList.Count; i++)
        {
            if (SigninList[i].id == siginDay)
            {
                SigninList[i].pass = 1;

                break;
            }
        }
        // The daily flag is set even when no table entry has the current day's id.
        signinPass = 1;

        writeData();
    }
}

public class SigninData
{
    public int id = -1;
    public string name = "未开放";
    public int rewardNum;
    public int pass = 0;

}
