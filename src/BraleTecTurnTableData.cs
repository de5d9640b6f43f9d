/*
 * Holds the prize wheel's table, read from the Json/tuanTable resource, and two ticket counters:
 * ad tickets refilled to 7 and free tickets refilled to 3. loading_UserData always reloads the
 * table, then restores the saved counters. When no save exists, it fills both counters to 7 and 3
 * and saves them instead. DataUpdate refills both counters. Only the counters are persisted, as
 * one JSON object in PlayerPrefs, and each property setter saves immediately.
 */
using System.Collections.Generic;
using System.Text;
using SimpleJson;
using UnityEngine;

/// <summary>
/// 大转盘
/// </summary>
public class BraleTecTurnTableData : MonoBehaviour
{
    //游戏数据  的  本地存储路径
    static string dataUrl = "braleTec_SynthesisBall_TurnTable_Data";

    static string localData_Url = "Json/tuanTable";

    static List<turnTableData> turnTableList = new List<turnTableData>();
    public static List<turnTableData> TurnTableList
    {
        get { return turnTableList; }
    }

    static int maxADCoin = 7;
    static int turnTable_ADCoin = 7;
    //免费抽奖券
    public static int TurnTable_FreeCoin
    {
        get { return turnTable_FreeCoin; }
        set
        {
            turnTable_FreeCoin = value;
            writeData();
        }
    }

    static int maxFreeCoin = 3;
    static int turnTable_FreeCoin = 3;
    //广告抽奖券
    public static int TurnTable_ADCoin
    {
        get { return turnTable_ADCoin; }
        set
        {
            turnTable_ADCoin = value;
            writeData();
        }
    }

    //读取本地保存数据
    public static void loading_UserData()
    {
        // The table is read before the save check so that it is filled on both paths, including
        // when a save exists.
        initData();
        if (PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
        {
            readData();
            return;
        }

        turnTable_ADCoin = maxADCoin;
        turnTable_FreeCoin = maxFreeCoin;
 
        writeData();
    }
    public static void DataUpdate()
    {
        turnTable_ADCoin = maxADCoin;
        turnTable_FreeCoin = maxFreeCoin;

        writeData();
    }
    static void initData()
    {
        JsonArray my_jsonCustomObj = JsonMgr.DataManagerDeserializeArray(localData_Url);
        List<turnTableData> m_list = new List<turnTableData>();
        foreach (JsonObject m_jsonObj in my_jsonCustomObj)
        {
            turnTableData m_gmob = new turnTableData();

            m_gmob.name = m_jsonObj.GetString("Name");
            m_gmob.num = m_jsonObj.GetInt("Num");
            m_gmob.weight = m_jsonObj.GetInt("Weight");
            m_list.Add(m_gmob);
        }
        turnTableList = m_list;
    }
    static void readData()
    {
        JsonObject my_jsonObj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl));

        // The ad-ticket counter is saved under the key turnTable_Coin. A missing key leaves a
        // counter at its current value, which is 7 or 3 before any change.
        if (my_jsonObj.ContainsKey("turnTable_Coin"))
        {
            turnTable_ADCoin = my_jsonObj.GetInt("turnTable_Coin");
        }
        if(my_jsonObj.ContainsKey("turnTable_FreeCoin"))
        {
            turnTable_FreeCoin = my_jsonObj.GetInt("turnTable_FreeCoin");
        }
    }

    //保存josn数据
    static void writeData()
    {
        JsonObject my_jsonObj = new JsonObject();

        my_jsonObj.Add("turnTable_Coin", turnTable_ADCoin);
        my_jsonObj.Add("turnTable_FreeCoin", turnTable_FreeCoin);

        string outputJsonStr = my_jsonObj.ToString();
        PlayerPrefs.SetString(dataUrl, outputJsonStr);
    }

}

/// <summary>
/// One wheel slot, taken from the Name, Num and Weight fields of the table resource.
/// </summary>
public class turnTableData
{
    public string name;
    public int num;
    public int weight;
}
