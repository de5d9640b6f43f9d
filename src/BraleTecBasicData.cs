/*
 * Holds the player's save data (guide step, score, HP, gold, highest level, synthesis grid and
 * per-id reward totals) in one static BasicData and serialises it to a single JSON string in
 * PlayerPrefs. Each setter and reward call rewrites and saves the whole record. loading_UserData
 * replaces the in-memory defaults with the stored record, or stores the defaults if none exist.
 * The gold formulas grow as powers of two of the level and pass through GoldOf so they never
 * overflow int. Remote settings come from BraleTecHttpSettingData, where -1 selects a built-in
 * fallback.
 */
using System.Collections.Generic;
using SimpleJson;
using UnityEngine;

public class BraleTecBasicData : MonoBehaviour
{
    static string dataUrl = "braleTec_SynthesisBall_Basic_Data";//本地数据存储地址
    /// <summary>
    /// Starts as a default record so the properties work before loading_UserData, but these values
    /// are replaced once stored data is read.
    /// </summary>
    static BasicData myData = new BasicData();
    public static int MaxLevel = 90;
    public static float fixedrate = 10000f;
    public static int MaxHP = 20;
    public static float HB_DropRate = 0.05f;
    public static float CorrectionValue = 1f;//策划填的配置表；
    /// <summary>
    /// Upper bound on the enemies MapMgr keeps on the board at once.
    /// </summary>
    public static int MaxEneny = 9;
    public static int AddVideoHP
    {
        get
        {
            // A result of -1 means the setting is absent, giving 20 HP per video reward.
            int i = BraleTecHttpSettingData.GetSetting_Num("recover_power_number");
            if (i == -1)
            {
                return 20;
            }
            else
            {
                return i;
            }
        }

    }
    public static float MaxAddHPTime
    {
        get
        {

            // Falls back to 30 when the setting is -1; the int value is widened to float.
            int HP_AddTime = BraleTecHttpSettingData.GetSetting_Num("power_back_time");
            if (HP_AddTime == -1)
            {
                return 30f;
            }
            else
            {
                return HP_AddTime;
            }

        }

    }

    private static int buildCoefficient = 150;//基础建筑增加倍率
    private static int basicCoefficient = 2;//幂数基础 2 4 8 16 32 64 128；
    private static int addGold_Coefficient = 10;//计算所得金币倍率；

    public static int PlayerGuide
    {
        get
        {
            return myData.PlayerGuide;
        }
        set
        {
            myData.PlayerGuide = value;
            writeData();
        }
    }
    public static int NowScore
    {
        get
        {
            return myData.AllSocre;
        }
        set
        {
            myData.AllSocre = value;
            // The event is raised before the write, so ShowHand_TopCashOut listeners such as the
            // top bar's hand guide already see the new score in memory.
            GameEventConter.Instance.ExecuteEvent(GMEventType.ShowHand_TopCashOut);
            writeData();
        }
    }
    public static int PlayerHP
    {
        get
        {
            return myData.GameHP;
        }
        set
        {
            myData.GameHP = value;
            writeData();
        }

    }
    //玩家金币数量
    public static int PlayerGold
    {
        get
        {
            return myData.Gold;
        }
        set
        {
            myData.Gold = value;
            writeData();
        }
    }
    //玩家解锁最高等级
    public static int HighestLevel
    {
        get
        {
            return myData.HighestLevel;
        }
        set
        {
            // The level only ever rises: an equal or lower value is ignored and nothing is
            // written. Since the record starts at 1, the upload below fires only when level 2 is
            // reached.
            if (value > myData.HighestLevel)
            {
                myData.HighestLevel = value;
                if (myData.HighestLevel < 3)
                {
                    NetMgr.uploadInfo();
                }
                writeData();
            }
        }
    }

    public static int qiBaoTime()
    {
        int i = BraleTecHttpSettingData.GetSetting_Num("chess_red_time");
        if (i == -1)
        {
            return 30;
        }
        else
        {
            return i;
        }

    }
    //玩家合成栏数据
    public static List<int> SynthesisBox
    {
        get
        {
            // Returns the live list; changes made to its items are stored only on the next write,
            // for example through DataUpdate.
            return myData.SynthesisBoxData;
        }
        set
        {
            myData.SynthesisBoxData = value;
            writeData();
        }
    }

    public static float RateCash
    {
        get
        {
            // Score scaled by 10000, e.g. a score of 25000 gives 2.5.
            return NowScore / fixedrate;
        }
    }
    /// <summary>
    /// Holds the last result of calculationNeedGold and stays 0 until that method runs.
    /// </summary>
    static int needGold = 0;
    public static int NeedGold
    {
        get
        {
            return needGold;
        }
    }


    public static int MaxQiPanCashBox = 5;


    public static void AddBallReward(int id, int reward)
    {
        // Rewards accumulate per id, e.g. adding 5 and then 3 for id 4 stores 8.
        if (myData.BallReward_Dic.ContainsKey(id))
        {
            myData.BallReward_Dic[id] += reward;
        }
        else
        {
            myData.BallReward_Dic.Add(id, reward);
        }
        writeData();
    }
    public static int GetBallReward(int id)
    {
        int r = 0;
        if (myData.BallReward_Dic.ContainsKey(id))
        {
            r = myData.BallReward_Dic[id];
        }
        return r;
    }
    public static void loading_UserData()
    {

        if (PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
        {
            myData = readData();
        }
        else
        {
            myData = new BasicData();
            writeData();
        }
    }
    public static void DataUpdate()
    {
        writeData();
    }

    #region 币量计算
    //计算需要金币
    public static void calculationNeedGold(int level)
    {
        /*引入基础系数*/
        needGold = GoldOf(System.Math.Pow(basicCoefficient, level - 1) * buildCoefficient);
    }

    //建造能获得的钱币
    public static int GetAddCoin(adType type)//key 0广告 1 事件 3分享
    {
        // Random.Range with ints excludes the upper bound, so video gives 900 to 1200, window 200
        // to 400, interstitial 50 to 100, and any other type 0.
        int addCoin = 0;
        //视频奖励
        if (type == adType.Video)
        {
            addCoin = UnityEngine.Random.Range(900, 1201);
        }
        //原创奖励
        else if (type == adType.Window)
        {
            addCoin = UnityEngine.Random.Range(200, 401);
        }
        //插屏获取金币
        else if (type == adType.Interstitial)
        {
            addCoin = UnityEngine.Random.Range(50, 101);
        }
        else
        {
            addCoin = 0;
        }
        return addCoin;
    }

    public static int GetAddCold(CostType type)
    {
        int b = 0;
        switch (type)
        {
            case CostType.bigGoldZone:
                // With HighestLevel 4 the base 2^(4-1) is 8, so the big zone gives 16 gold and the
                // middle zone 8.
                b = GoldOf(System.Math.Pow(basicCoefficient, HighestLevel - 1) * 2);
                break;
            case CostType.middleGoldZone:
                b = GoldOf(System.Math.Pow(basicCoefficient, HighestLevel - 1));
                break;
            case CostType.miniGoldZone:
                b = GoldOf(System.Math.Pow(basicCoefficient, HighestLevel - 1) * 0.2f);
                // The 0.2 factor truncates to 0 at low levels (level 1 gives 0.2, level 3 gives
                // 0.8), so at least 1 gold is paid; level 4 gives 1.6, which truncates to 1.
                b = b < 1 ? 1 : b;
                break;
            case CostType.LevelUp:
                // Five times BasicGoldSize, e.g. 150 × 5 = 750 at level 1.
                b = GoldOf((double)BasicGoldSize() * 5);
                break;
            default:
                b = 0;
                break;
        }
        return b;
    }

    public static int GetAddHP(CostType type)
    {
        int hp = 0;
        switch (type)
        {
            case CostType.bigGoldZone:
                hp = 2;
                break;
            case CostType.middleGoldZone:
                hp = 1;
                break;
            case CostType.miniGoldZone:
                hp = 1;
                break;
            case CostType.LevelUp:
                hp = 20;
                break;
            default:
                hp = 0;
                break;
        }
        return hp;
    }

    //计算离线获得的金币
    public static int getOfflineGold(int time)
    {
        // The product is formed as a double before clamping, so a large time cannot wrap the int;
        // at level 2 a time of 60 gives 300 × 60 = 18000.
        return GoldOf((double)BasicGoldSize() * time);
    }

    /// <summary>
    /// Computes 2^(HighestLevel-1) × 150, e.g. 150 at level 1 and 600 at level 3;
    /// calculationNeedGold applies the same formula to a level it is given.
    /// </summary>
    public static int BasicGoldSize()
    {
        //基础上浮
        return GoldOf(System.Math.Pow(basicCoefficient, HighestLevel - 1) * buildCoefficient);
    }

    //金币数超过 int 时取 int 的上限
    public static int GoldOf(double gold)
    {
        // The cast truncates toward zero, and anything above int.MaxValue becomes int.MaxValue, as
        // 2^89 × 150 at level 90 would.
        return (int)System.Math.Min(gold, int.MaxValue);
    }

    private static int _mini = 0;
    private static int _middle = 0;
    private static int _big = 0;
    private static int _block = 0;
    private static int _reward = 0;

    public static void addTime(int mini, int middle, int big, int block, int reward)
    {
        // These totals live only for the session; each call overwrites the whole file with them,
        // at a path relative to the working directory.
        _mini += mini;
        _middle += middle;
        _big += big;
        _block += block;
        _reward += reward;
        string str = "小奖励：" + _mini + "_中奖励_" + _middle + "_大奖励_" + _big + "_粉碎_" + _block + "_红包_" + _reward;
        System.IO.File.WriteAllText("tmpData\\Account.txt", str, System.Text.Encoding.UTF8);
    }
    #endregion

    public static int GetAddHP(adType type)//key 0广告 1 事件 3分享 4开箱子
    {

        int s = 0;
        //视频奖励
        if (type == adType.Video)
        {
            // Only this branch depends on a remote setting; the other amounts are fixed.
            s = AddVideoHP;


        }
        //原创奖励
        else if (type == adType.Window)
        {
            s = 30;
        }
        //插屏获取金币
        else if (type == adType.Interstitial)
        {
            s = 10;

        }
        else if (type == adType.ChangeChess)
        {
            s = 5;
        }
        else
        {
            s = 0;
        }
        return s;
    }


    #region 本地数据读写
    private static BasicData readData()
    {
        BasicData basicData = new BasicData();
        // Reads back the keys writeData stores; gold lives under GameGold and the score under
        // AllSocre.
        JsonObject data = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl));
        basicData.PlayerGuide = data.GetInt("PlayerGuide");
        basicData.AllSocre = data.GetInt("AllSocre");
        basicData.GameHP = data.GetInt("GameHP");
        basicData.Gold = data.GetInt("GameGold");
        basicData.HighestLevel = data.GetInt("HighestLevel");
        List<int> GList = new List<int>();
        // If the grid array is missing, the grid becomes an empty list rather than the twelve-slot
        // default.
        if (data.ContainsKey("SynthesisBoxData"))
        {
            foreach (JsonObject j in data.GetJsonArray("SynthesisBoxData"))
            {
                int num = j.GetInt("num");
                GList.Add(num);
            }
        }
        basicData.SynthesisBoxData = GList;
        if (data.ContainsKey("BallRewardDataJson"))
        {
            foreach (JsonObject j in data.GetJsonArray("BallRewardDataJson"))
            {
                int key = j.GetInt("Key");
                int value = j.GetInt("Value");
                // Dictionary.Add throws on a repeated Key; writeData writes from a dictionary, so
                // it never produces one.
                basicData.BallReward_Dic.Add(key, value);
            }
        }
        return basicData;
    }
    private static void writeData()
    {
        JsonObject data = new JsonObject();
        data.Add("PlayerGuide", myData.PlayerGuide);
        data.Add("AllSocre", myData.AllSocre);
        data.Add("GameHP", myData.GameHP);
        data.Add("GameGold", myData.Gold);
        data.Add("HighestLevel", myData.HighestLevel);
        JsonArray jList = new JsonArray();
        foreach (int s in myData.SynthesisBoxData)
        {
            JsonObject j = new JsonObject();
            j.Add("num", s);
            jList.Add(j);
        }
        data.Add("SynthesisBoxData", jList);
        JsonArray j2List = new JsonArray();
        foreach (KeyValuePair<int, int> kv in myData.BallReward_Dic)
        {
            JsonObject j = new JsonObject();
            j.Add("Key", kv.Key);
            j.Add("Value", kv.Value);
            j2List.Add(j);
        }
        data.Add("BallRewardDataJson", j2List);
        string jsonData = data.ToString();
        PlayerPrefs.SetString(dataUrl, jsonData);
        // Save flushes PlayerPrefs to disk at once instead of waiting for a normal application
        // exit.
        PlayerPrefs.Save();
    }
    #endregion


}
/// <summary>
/// Plain field record that BraleTecBasicData serialises; it has no logic beyond its defaults.
/// </summary>
class BasicData
{
    public int PlayerGuide;
    public int AllSocre;
    public int GameHP;
    public int Gold;
    public int HighestLevel;
    public List<int> SynthesisBoxData;//合成格子上的数据
    public Dictionary<int, int> BallReward_Dic;//统计合成LV对应的奖励

    /// <summary>
    /// New records start with full HP, 3000 gold, level 1 and twelve grid slots, of which only the
    /// first holds 1.
    /// </summary>
    public BasicData()
    {
        GameHP = BraleTecBasicData.MaxHP;
        Gold = 3000;
        HighestLevel = 1;
        List<int> l = new List<int>();
        l.Add(1);
        l.Add(0);
        l.Add(0);
        l.Add(0);
        l.Add(0);
        l.Add(0);
        l.Add(0);
        l.Add(0);
        l.Add(0);
        l.Add(0);
        l.Add(0);
        l.Add(0);
        SynthesisBoxData = l;
        BallReward_Dic = new Dictionary<int, int>();
    }
}
