/*
 * Tracks video-for-cash withdrawal tiers and a running count of watched videos. The tier list
 * comes from the Json/VideoCashOutMisson resource on first run and from the PlayerPrefs save
 * afterwards. initForNet merges server tiers into it by goods_id, and SuccessTixian marks a tier
 * done and spends its videos. Tiers are grouped by goods_id in ranges of 100, which
 * GetCashOutLevel and isPass_PrevLevel scan to report progress per group. Every change is written
 * back as one JSON object holding the list and the count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 视频提现数据
/// </summary>
public class BraleTecVideoCashOutData : MonoBehaviour
{
    //游戏数据  的  本地存储路径
    static string dataUrl = "braleTec_SynthesisBall_VideoCashOutData";

    static string localData_Url = "Json/VideoCashOutMisson";

    static List<VideoCashOutData> cashList = new List<VideoCashOutData>();

    //用于记录不同阶段的红包提供
    static Dictionary<int, List<VideoCashOutData>> CashDictior = new Dictionary<int, List<VideoCashOutData>>();

    static int videoCount = 0;
    public static int nowVideoCount
    {
        get { return videoCount; }
    }

    public static bool isMax = false;

    //读取本地保存数据
    public static void loading_UserData()
    {
        if (PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
        {
            readData();
            return;
        }
        // Only a missing or empty save loads the resource; otherwise the saved list fully replaces
        // it.
        initData();
    }

    public static void DataUpdate()
    {
        writeData();
    }

    static void readData()
    {
        List<VideoCashOutData> dataList = new List<VideoCashOutData>();

        JsonObject my_jsonObj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl));

        if (my_jsonObj.ContainsKey("videoCount"))
        {
            videoCount = my_jsonObj.GetInt("videoCount");
        }


        if (my_jsonObj.ContainsKey("cashList"))
        {
            JsonArray my_jsonCustomObj = my_jsonObj.GetJsonArray("cashList");
            foreach (JsonObject m_jsonObj in my_jsonCustomObj)
            {
                VideoCashOutData data = new VideoCashOutData();
                data.money = m_jsonObj.GetInt("money");
                data.video = m_jsonObj.GetInt("video");
                data.goods_id = m_jsonObj.GetInt("goods_id");
                data.pass = m_jsonObj.GetInt("pass");

                dataList.Add(data);
            }

        }

        // If the save has no cashList, the list ends up empty.
        cashList = dataList;

    }

    //保存josn数据
    public static void writeData()
    {
        JsonObject my_jsonObj = new JsonObject();

        JsonArray listArray = new JsonArray();
        foreach (VideoCashOutData data in cashList)
        {
            JsonObject item = new JsonObject();
            item.Add("money", data.money);
            item.Add("video", data.video);
            item.Add("goods_id", data.goods_id);
            item.Add("pass", data.pass);
            listArray.Add(item);
        }

        my_jsonObj.Add("cashList", listArray);
        my_jsonObj.Add("videoCount", videoCount);

        string outputJsonStr = my_jsonObj.ToString();
        PlayerPrefs.SetString(dataUrl, outputJsonStr);

    }
    public static void initForNet(List<VideoCashOutData> netData)
    {
        // An empty server list changes nothing and skips the save.
        if (netData.Count == 0)
        {
            return;
        }
        foreach (VideoCashOutData data in netData)
        {
            // Matching is by goods_id. Known tiers take the server's video and money values but
            // keep their pass flag, and unknown tiers are appended as the same objects passed in.
            VideoCashOutData tdata = cashList.Find(cashData => cashData.goods_id == data.goods_id);
            if (tdata != null)
            {
                tdata.video = data.video;
                tdata.money = data.money;
                tdata.goods_id = data.goods_id;
            }
            else
            {
                cashList.Add(data);
            }
        }
        // Sorting by goods_id keeps list order equal to tier order, which GetCashOutLevel relies
        // on to pick the first unfinished tier.
        cashList.Sort((x, y) => x.goods_id.CompareTo(y.goods_id));

        writeData();
    }

    /// <summary>
    /// 获得提款解决剩余未解锁多少档问题
    /// Item数量    任务ID    现金    视频
    /// </summary>
    public static object[] GetCashOutLevel(int id)
    {
        object[] objArray = new object[4];
        bool hasID = false;
        int surplusNum = 0;
        // A group covers ids strictly between the bounds: for id 2 that is 89201 to 89299, so
        // 89200 and 89300 fall outside it.
        int numMin = 89000 + id * 100;
        int numMax = 89000 + (id + 1) * 100;
        VideoCashOutData lastData = null;
        VideoCashOutData currentData = null;
        for (int i = 0; i < cashList.Count; i++)
        {
            if (cashList[i].goods_id > numMin && cashList[i].goods_id < numMax)
            {
                hasID = true;
                if (cashList[i].pass == 0)
                {
                    surplusNum += 1;
                    if (lastData == null)
                    {
                        lastData = cashList[i];
                    }
                }
                else
                {
                    currentData = cashList[i];
                }

            }
        }
        if (!hasID)
        {
            // With no tier in the group, only slot 0 is set, to -1, and the other three slots stay
            // null.
            objArray[0] = -1;
            return objArray;
        }
        objArray[0] = surplusNum;

        // When every tier in the group is done, the reported tier is the last finished one in list
        // order instead of the first unfinished one.
        if (surplusNum == 0)
        {
            lastData = currentData;
        }
        objArray[1] = lastData.goods_id;
        objArray[2] = lastData.money;
        objArray[3] = lastData.video;
        return objArray;
    }

    //前一组，是否已经全部完成
    public static bool isPass_PrevLevel(int id)
    {
        bool isPass = true;
        int target = id - 1;
        // An id of 1 or less has no earlier group, so it always passes.
        if (target <= 0)
        {
            return isPass;
        }

        bool hasID = false;
        int surplusNum = 0;
        int numMin = 89000 + target * 100;
        int numMax = 89000 + (target + 1) * 100;
        VideoCashOutData lastData = null;
        VideoCashOutData currentData = null;
        for (int i = 0; i < cashList.Count; i++)
        {
            if (cashList[i].goods_id > numMin && cashList[i].goods_id < numMax)
            {
                hasID = true;
                if (cashList[i].pass == 0)
                {
                    surplusNum += 1;
                    if (lastData == null)
                    {
                        lastData = cashList[i];
                    }
                }
                else
                {
                    currentData = cashList[i];
                }

            }
        }

        // An earlier group with no tiers counts as passed; otherwise it passes only when none of
        // its tiers has pass 0.
        if (!hasID)
        {
            isPass = true;
            return isPass;
        }
        if (surplusNum == 0)
        {
            isPass = true;
            return isPass;
        }
        else
        {
            isPass = false;
            return isPass;
        }
    }

    static void initData()
    {
        cashList = new List<VideoCashOutData>();
        JsonArray my_jsonCustomObj = JsonMgr.DataManagerDeserializeArray(localData_Url);
        List<VideoCashOutData> m_list = new List<VideoCashOutData>();
        foreach (JsonObject m_jsonObj in my_jsonCustomObj)
        {
            VideoCashOutData m_gmob = new VideoCashOutData();

            m_gmob.money = m_jsonObj.GetInt("money");
            m_gmob.video = m_jsonObj.GetInt("video");
            m_gmob.pass = m_jsonObj.GetInt("pass");
            m_gmob.goods_id = m_jsonObj.GetInt("goods_id");
            m_list.Add(m_gmob);

        }

        cashList = m_list;

        writeData();
    }



    /// <summary>
    /// 网络提现，成功
    /// 修改关联的数值：
    /// isPass:提现成功，次数扣除
    /// 红包视频提现MISSION  减去视频数量
    /// </summary>
    public static void SuccessTixian(int goods_id, bool isPass = true)
    {
        VideoCashOutData data = cashList.Find(cashData => cashData.goods_id == goods_id);

        if (data != null)
        {
            data.pass = 1;
            //视频减去
            if (isPass)
            {
                videoCount -= data.video;
            }
        }

        // The save runs even when goods_id matches no tier.
        writeData();
    }

    public static void AddVideoCount()
    {
        videoCount += 1;
        writeData();
    }

    public static void netUpdataVideo(int count)
    {
        // Replaces the local count with the given value instead of adding to it.
        videoCount = count;
        writeData();
    }
}

/// <summary>
/// These defaults apply only to objects built with new. readData and initData overwrite goods_id,
/// money, video and pass, but neither sets index.
/// </summary>
public class VideoCashOutData
{
    public int index;
    public int goods_id = -1;
    public int money = 10000;
    public int video = 99;
    public int pass;
}
