/*
 * Keeps a static list of ball levels in memory and mirrors it to PlayerPrefs as JSON of the form
 * {"Ballist":[{"num":n},...]}. loading_UserData must run first to pull in saved data; until then
 * the list is empty. Every AddBall or DelBall rewrites the whole stored string.
 */
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

public class BraleTecBallData : MonoBehaviour
{
    static string dataUrl = "braleTec_SynthesisBall_Ball_Data";//本地数据存储地址
    static List<int> NowShowBallList = new List<int>();
    /// <summary>
    /// Returns the live list, not a copy, so edits made through it are stored only at the next
    /// AddBall or DelBall.
    /// </summary>
    public static List<int> BallList
    {
        get
        {
            return NowShowBallList;
        }
    }

    public static void loading_UserData()
    {
        if (PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
        {
            readData();
        }
        else
        {
            NowShowBallList = new List<int>();
            writeData();
        }
    }
    static void readData()
    {
        JsonObject data = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl));
        List<int> mList = new List<int>();
        if (data.ContainsKey("Ballist"))
        {
            foreach (JsonObject j in data.GetJsonArray("Ballist"))
            {
                int num = j.GetInt("num");
                mList.Add(num);
            }
        }
        NowShowBallList = mList;
    }
    static void writeData()
    {
        JsonObject data = new JsonObject();
        JsonArray jList = new JsonArray();
        foreach (int s in NowShowBallList)
        {
            JsonObject j = new JsonObject();
            j.Add("num", s);
            jList.Add(j);
        }
        data.Add("Ballist", jList);

        string jsonData = data.ToString();
        PlayerPrefs.SetString(dataUrl, jsonData);
    }
    public static void AddBall(int Level)
    {
        NowShowBallList.Add(Level);
        writeData();
    }

    public static void DelBall(int Level)
    {
        // Only the first matching level is removed; a level not in the list leaves both the data
        // and the storage untouched.
        if (NowShowBallList.IndexOf(Level) > -1)
        {
            NowShowBallList.RemoveAt(NowShowBallList.IndexOf(Level));
            writeData();
        }
    }
}
