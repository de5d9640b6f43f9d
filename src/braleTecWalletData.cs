/*
 * Keeps a history of wallet cash entries and stores it in PlayerPrefs as a top-level JSON array.
 * loading_UserData restores the list, or saves an empty one on first run. addWalletData puts each
 * new entry at the front and saves the whole list. myWalleData returns the stored list itself, so
 * callers see it and can change it directly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SimpleJson;
using UnityEngine;

 
public class braleTecWalletData : MonoBehaviour
{
    //游戏数据  的  本地存储路径
    static string dataUrl_WDL = "braleTec_SynthesisBall__WalletDataList";

    static List<walletData> myWalletData = new List<walletData>();
 
    //读取本地保存数据
    public static void loading_UserData()
    {
        if (PlayerPrefs.HasKey(dataUrl_WDL) && PlayerPrefs.GetString(dataUrl_WDL) != "")
        {
            myWalletData = readWalletData();
        }
        else
        {
            myWalletData = new List<walletData>();
            writeWalletData();
        }
    }
    static List<walletData> readWalletData()
    {
        List<walletData> walletDataList = new List<walletData>(); 
        JsonArray my_jsonCustomObjArray = SimpleJson.SimpleJson.DeserializeObject<JsonArray>(PlayerPrefs.GetString(dataUrl_WDL));
        foreach (JsonObject m_jsonObj in my_jsonCustomObjArray)
        {
            walletData m_walletData = new walletData();
            m_walletData.id = m_jsonObj.GetInt("id");
            m_walletData.cashNum = m_jsonObj.GetFloat("cashNum");
            m_walletData.type = m_jsonObj.GetString("type");
            m_walletData.DataTime = m_jsonObj.GetString("DataTime");
            walletDataList.Add(m_walletData);
        }
        return walletDataList;
    }
    static void writeWalletData()
    {
        JsonArray listArray = new JsonArray();
        foreach (walletData walletdata in myWalletData)
        {
            JsonObject idata = new JsonObject();
            idata.Add("id", walletdata.id);
            idata.Add("cashNum", walletdata.cashNum);
            idata.Add("type", walletdata.type);
            idata.Add("DataTime", walletdata.DataTime);
            listArray.Add(idata);
        }
        string outputJsonStr = listArray.ToString();

        PlayerPrefs.SetString(dataUrl_WDL, outputJsonStr);
    }

    public static void addWalletData(string name, float cashNum)
    {
        walletData data = new walletData();
        // The id is the entry count before insertion, and new entries go to index 0, so the list
        // reads newest first. With 3 entries, the new one gets id 3 and sits at position 0.
        data.id = myWalletData.Count;
        data.cashNum = cashNum;
        data.type = name;

        // The timestamp is stored as a local-time string in the current culture's default format,
        // and nothing here parses it back.
        data.DataTime = DateTime.Now.ToLocalTime().ToString();
        myWalletData.Insert(0,data);


        writeWalletData();
    }

    public static List<walletData> myWalleData()
    {
        return myWalletData;
    }
}

public class walletData
{
    public int id;
    public float cashNum;
    public string type="";
    public string DataTime = "";
}

public class NumberClass
{
    public float numBase;
    public int cifang;
}
