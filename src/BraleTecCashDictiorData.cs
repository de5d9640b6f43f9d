/*
 * Keeps the player's cash-out tiers and watched-video counter in static state, grouped by money
 * amount, and saves them as one JSON string in PlayerPrefs. loading_UserData restores that string
 * if it exists. Otherwise it builds the tiers from the bundled JSON table with every entry
 * unpassed. initForNet later merges server entries into the same dictionary. CashDictior maps each
 * amount to its entries, and cashDictiorKey holds the distinct amounts in ascending order, so a
 * level id becomes an amount by index. Every method that changes state ends with writeData, so the
 * saved string follows each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJson;
using TlUtility;
using UnityEngine;

public class BraleTecCashDictiorData : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key under which writeData stores the whole JSON payload.
    /// </summary>
    private static string dataUrl = "braleTec_SynthesisBall_CashDictiorData";
    private static string localData_Url = "Json/VideoCashOutMisson";

    /// <summary>
    /// Maps each money amount to the list of entries sharing that amount. readData and initData
    /// replace it wholesale, while initForNet and SuccessTixian edit it in place.
    /// </summary>
    private static Dictionary<int, List<VideoCashOutData>> CashDictior = new Dictionary<int, List<VideoCashOutData>>();
    /// <summary>
    /// Ascending distinct money amounts, which must stay in step with the keys of CashDictior.
    /// Index n here is level n+1 for GetCashOutLevel but plain index n for getMiniMoney.
    /// </summary>
    private static List<int> cashDictiorKey = new List<int>();

    /// <summary>
    /// Videos watched but not yet spent: AddVideoCount raises it, SuccessTixian lowers it,
    /// netUpdataVideo overwrites it and initData resets it.
    /// </summary>
    private static int videoCount = 0;
    public static int nowVideoCount { get { return videoCount; } }

    public static bool isMax = false;
    public static void loading_UserData()
    {   
        // A missing key and an empty string both count as no save, so the bundled table is loaded
        // and saved at once instead.
        if (PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
        {
            readData();
        }
        else
        {
            initData();
        }
    }

    //服务器更新数据后更新本地
    public static void DataUpdate()
    {
        writeData();
    }

    private static void readData()
    {
        // Missing fields fall back: no "videoCount" keeps the current counter, and no "cashDictor"
        // leaves an empty dictionary.
        JsonObject obj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl));
        Dictionary<int, List<VideoCashOutData>> newDataDictior = new Dictionary<int, List<VideoCashOutData>>();
        //加载观看视频数量
        if (obj.ContainsKey("videoCount"))
        {
            videoCount = obj.GetInt("videoCount");
        }

        if (obj.ContainsKey("cashDictor"))
        {
            var dataList = obj.GetJsonArray("cashDictor");
            foreach (JsonObject _jsonObject in dataList)
            {
                VideoCashOutData data = new VideoCashOutData();
                data.money = _jsonObject.GetInt("money");
                data.video = _jsonObject.GetInt("video");
                data.goods_id = _jsonObject.GetInt("goods_id");
                data.pass = _jsonObject.GetInt("pass");
               
                // Entries with the same money amount are appended to one list, in the order they
                // appear in the saved array.
                if (newDataDictior.ContainsKey(data.money))
                {
                    newDataDictior[data.money].Add(data);
                }
                else
                {
                    var list = new List<VideoCashOutData>();
                    list.Add(data);
                    newDataDictior.Add(data.money, list);
                }

                // Keys go into the existing list rather than a fresh one, and the Contains check
                // keeps each amount once.
                if (!cashDictiorKey.Contains(data.money))
                {
                    cashDictiorKey.Add(data.money);
                }
            }
        }
        CashDictior = newDataDictior;
        // Sorts ascending, e.g. amounts 30, 1, 5 become 1, 5, 30, so level 1 maps to amount 1.
        cashDictiorKey.Sort( (x, y) => x.CompareTo(y));
    }

    public static void writeData()
    {
        JsonObject obj = new JsonObject();

        JsonArray array = new JsonArray();
        // Entries are flattened into one array in dictionary order. readData regroups them by
        // money, so the grouping itself is not stored.
        foreach (List<VideoCashOutData> list in CashDictior.Values)
        {
            foreach (VideoCashOutData data in list)
            {
                JsonObject _jsonObject = new JsonObject();
                _jsonObject.Add("money", data.money);
                _jsonObject.Add("video", data.video);
                _jsonObject.Add("goods_id", data.goods_id);
                _jsonObject.Add("pass", data.pass);
                array.Add(_jsonObject);
            }
        }

        obj.Add("cashDictor", array);

        obj.Add("videoCount", videoCount);

        string strData = obj.ToString();
        PlayerPrefs.SetString(dataUrl, strData);
    }


    //加载本地配置表数据（随着版本一起更新）
    private static void initData()
    {
        // Reads the bundled table, and pass is forced to 0 so every entry starts uncompleted.
        JsonArray array = JsonMgr.DataManagerDeserializeArray(localData_Url);

        Dictionary<int, List<VideoCashOutData>> newDataDictior = new Dictionary<int, List<VideoCashOutData>>();
        foreach (JsonObject _jsonObject in array)
        {
            VideoCashOutData data = new VideoCashOutData();
            data.money = _jsonObject.GetInt("money");
            data.video = _jsonObject.GetInt("video");
            data.pass = 0;
            data.goods_id = _jsonObject.GetInt("goods_id");

            if ( newDataDictior.ContainsKey(data.money) )
            {
                newDataDictior[data.money].Add(data);
            }
            else
            {
                var list = new List<VideoCashOutData>();
                list.Add(data);
                newDataDictior.Add(data.money, list);
            }

            if (!cashDictiorKey.Contains(data.money))
            {
                cashDictiorKey.Add(data.money);
            }
        }
        CashDictior = newDataDictior;
        cashDictiorKey.Sort((x, y) => x.CompareTo(y));
        //新用户（注销后重新登录）没有视频币
        videoCount = 0;
        // Saving right away means the next loading_UserData call takes the readData path.
        writeData();
    }


    //服务器下载数据后使用本地较少，服务器较多（可能服务器更新了本地配置）
    public static void initForNet(List<VideoCashOutData> netData)
    {
        // An empty server list returns before writeData, so the saved data stays as it was.
        if (netData.Count == 0) return;
        
        foreach (VideoCashOutData data in netData)
        {                                  
            if (CashDictior.ContainsKey(data.money))
            {              
                List<VideoCashOutData> list = CashDictior[data.money];
                // Entries are matched by goods_id inside the money group. A match takes the
                // server's video count but keeps its local pass flag; otherwise the server entry
                // is added as is.
                VideoCashOutData existData = list.Find(dicValueData => dicValueData.goods_id == data.goods_id);
                if (existData != null)
                {
                    existData.video = data.video;
                    existData.money = data.money;
                    existData.goods_id = data.goods_id;
                }
                else
                {
                    list.Add(data);
                }
                // Keeps each touched group ordered by goods_id, so GetCashOutLevel reports the
                // lowest unpassed goods_id first.
                list.Sort((x, y) => x.goods_id.CompareTo(y.goods_id));

            }
            else
            {
                var list = new List<VideoCashOutData>();
                list.Add(data);
                CashDictior.Add(data.money, list);
            }

            if (!cashDictiorKey.Contains(data.money))
            {
                cashDictiorKey.Add(data.money);
            }
        }

        CashDictior.OrderBy(p => p.Key).ToDictionary(p => p.Key, o => o.Value);
        cashDictiorKey.Sort((x, y) => x.CompareTo(y));

        writeData();
    }

    //ID从1-1开始
    public static int getMiniMoney(int id)
    {
        // 999999 is returned when id is past the last index, e.g. any id of 3 or more when there
        // are three amounts.
        int money = 999999;
        if (id < CashDictior.Count)
        {
            // Zero-based, unlike GetCashOutLevel: id 0 gives the smallest amount.
            money = cashDictiorKey[id];
        }

        return money;
    }

    //获取该等级的信息对应等级未完成的
    public static object[] GetCashOutLevel(int id)
    {
        // When id exceeds the number of amounts, slot 0 is -1 and the other slots stay null.
        object[] objects = new object[4];//依次为[未完成数量][任务ID][该任务需要金额][该任务需要视频数量]

        int nowLevelMissonNum = 0;
        VideoCashOutData nextTaskData = null;
        VideoCashOutData taskData = null;

        // id is 1-based here: id 1 reads cashDictiorKey[0], the smallest amount.
        int nowID = id - 1;
        if (id <= CashDictior.Count)
        {
            int keynum = cashDictiorKey[nowID];

            List<VideoCashOutData> list = CashDictior[keynum];

            for (int i = 0; i < list.Count; i++)
            {
                // The first unpassed entry in list order becomes the next task, while taskData
                // ends up as the last passed entry.
                if (list[i].pass == 0)
                {
                    nowLevelMissonNum++;
                    if (nextTaskData == null)
                    {
                        nextTaskData = list[i];
                    }                  
                }
                else
                {
                    taskData = list[i];
                }
            }

            objects[0] = nowLevelMissonNum;
            // When every entry in the group is passed, slot 0 is 0 and the last passed entry is
            // reported, e.g. a group [passed A, passed B] reports B.
            if (nowLevelMissonNum == 0)
            {
                nextTaskData = taskData;
            }
            objects[1] = nextTaskData.goods_id;
            objects[2] = nextTaskData.money;
            objects[3] = nextTaskData.video;
            return objects; 
        }
        //金额都大于最大提现金额
        objects[0] = -1;
        return objects;
    }

    //该等级是否已经需要的全部完成
    public static bool isPass_PrevLevel(int id)
    {
        bool isPass = true;

        // id 1 (thisID 0) or lower has no previous level and counts as passed.
        int thisID = id - 1;

        if (thisID <= 0)
        {
            return isPass;
        }

        int prevID = thisID - 1;

        // For id 3 this checks the group at cashDictiorKey[1], i.e. level 2, which counts as
        // passed only when none of its entries has pass 0. An index past the end also counts as
        // passed.
        if (prevID < CashDictior.Count)
        {
            int keynum = cashDictiorKey[prevID];

            List<VideoCashOutData> list = CashDictior[keynum];

            int num = 0;
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].pass == 0)
                {
                    num++;
                }
            }

            if (num <= 0)
            {
                return true;
            }
            else
            {
                return false;
            }           
        }

        return true;
    }



    //成功提现后 更新数据
    public static void SuccessTixian(int money, int goods_id, bool isPass = true)
    {
        // An unknown money amount returns without saving. A known amount saves even when no
        // goods_id matches.
        if (CashDictior.ContainsKey(money))
        {
            List<VideoCashOutData> cashDataList = CashDictior[money];
            VideoCashOutData foundData = cashDataList.Find(cashData => cashData.goods_id == goods_id);
            
            if (foundData != null)
            {
                foundData.pass = 1;
                // With isPass false the entry is marked passed without spending videos. With true
                // its video cost is subtracted, e.g. a counter of 12 and a cost of 10 leave 2.
                if (isPass)
                {
                    videoCount -= foundData.video;
                }
            }
            
            writeData();
        }
    }

    //看完视频添加视频数量
    public static void AddVideoCount()
    {
        videoCount++;
        writeData();
    }

    //开启版本  修改视频数量
    public static void netUpdataVideo(int count)
    {
        videoCount = count;
        writeData();
    }
}
