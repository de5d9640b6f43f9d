/*
 * Keeps per-player counters that decide how often rewards and ad prompts come up, stored as one
 * JSON string in PlayerPrefs. Many counters start at the sentinel -99 and are filled on first read
 * from BraleTecHttpSettingData. When the server value is absent (-1), they fall back to a random
 * pick in a min/max range or a fixed default. Setters and most SetMax methods save at once through
 * writeData. DataUpdate refills the daily counters to their maximums and rereads three server
 * limits, and OpenQiPanType spends these counters to choose between default, rewarded video and
 * interstitial.
 */
using SimpleJson;
using System;
using System.Text;
using TlUtility;
using UnityEngine;

public class BraleTecGetCostData : MonoBehaviour
{
    private static string dataUrl = "braleTec_SynthesisBall_GetCost_Data";

    /// <summary>
    /// Daily caps; DataUpdate copies each max back into its current counter.
    /// </summary>
    private static int maxHongbaoNum    = 10;  //每日最大红包数量
    private static int hongbaoNum       = 10;  //现有红包数量
    private static float hongBaoMaxTime = 300f; //最大红包减少时间
    private static float hongbaoTime    = 300f; //红包倒计时

    private static int minHeChengNum    = 5; //最小行提示动画视频数量
    private static int maxHeChengNum    = 9; //最大行提示动画视频数量
    /// <summary>
    /// -99 means not yet chosen, and HeChengNum fills it on first read. The other -99 fields below
    /// use the same sentinel.
    /// </summary>
    private static int heChengNum       = -99; //现有合成时提示视频数量

    private static int minHeChengNumToVideo  = 15; // 合成视频最小数量 
    private static int maxHeChengNumoVideo = 21; // 合成视频最大数量 
    private static int heChengNumToVideo = -99;  // 合成数量

    private static int minBuyNum    = 20; //最小行购买视频数量
    private static int maxBuyNum    = 26; //最大行购买视频数量
    private static int buyNum    = -99; //现有购买物品时视频数量

    private static int minCloseNum      = 5; //最小行关闭时视频数量
    private static int maxCloseNum      = 10; //最大行关闭时视频数量 
    private static int closeNum         = -99; //现有关闭时视频数量

    private static int min_in_RedBoxNum      = 1; //最小行 领取新手红包视频数量
    private static int max_in_RedBoxNum      = 4; //最大行 领取新手红包视频数量 

    /// <summary>
    /// Starts at 3 and is only randomized by an explicit SetMaxRedBoxNum call, which unlike the
    /// other SetMax methods does not save.
    /// </summary>
    private static int redBoxNum = 3; //新手红包视频数量的增加

    private static int maxBlockHongbaoNum   = 20; //每日最大砖块红包数量
    private static int blockHongbaoNum      = 20; //现有砖块红包数量

    private static int maxRewardNum   = 30; //每次游戏时长奖励最大数量
    private static int rewardNum      = 30; //现有每次游戏时长奖励数量

    private static int min_InterNum      = 1; //初始化 视频  随机数量
    private static int max_InterNum      = 1; //初始化 全屏广告  随机数量
    private static int interNum         = -99; //全屏广告剩余次数

    //看完视频次数
    private static int minQiPan_VideoNum      = 3; //看视频消耗最小值
    private static int maxQiPan_VideoNum      = 5; //看视频消耗最大值
    /// <summary>
    /// Countdown of board switches until the next rewarded video in OpenQiPanType. It is redrawn
    /// after each video.
    /// </summary>
    public static int qiPan_VideoNum        = -99; //视频次数

    //每日最大视屏次数
    private static int max_QiPan_PlayVideoNum      = 15; //每日最大播放视频格子数
    /// <summary>
    /// Remaining rewarded-video board switches for the day, refilled to 15 by DataUpdate.
    /// </summary>
    private static int QiPan_PlayVideoNum          = 15; //每日播放视频格子剩余次数

    //每日最大插屏次数
    private static int max_QiPan_PlayInterNum      = 75; //每日最大播放插屏次数
    /// <summary>
    /// Remaining interstitials for the day, refilled to 75 by DataUpdate.
    /// </summary>
    private static int QiPan_PlayInterNum          = 75; //每日插屏次数

    public static int GetQiPanType                 = 1;//启动播放方式

    //消除气泡增加体力值的视频
    private static int addHP_Video = -99;

    //合成满上限观看视频的次数
    private static int max_Hecheng_fullvideo = -99;

    private static int max_close_red_fullscreen = -99;

    /// <summary>
    /// Setting the value saves at once. No range check is done, so callers decide when it goes
    /// down.
    /// </summary>
    public static int HongbaoNum { get
        {
            return hongbaoNum;
        }
        set
        {   
            hongbaoNum = value;
            writeData();        
        }
    }

    public static int HeChengNum {
        get {
            // Lazy init: the first read after a fresh or missing save picks the value and saves
            // it.
            if(heChengNum == -99)
            {
                SetMaxHeCheng();
            }
            return heChengNum;
        }
        set {   
            heChengNum = value;
            writeData();        
        }
    }

    public static void SetMaxHeCheng()
    {
        int num = BraleTecHttpSettingData.GetSetting_Num("compose_red");
        // The server key wins when present. Otherwise integer Random.Range excludes its upper
        // bound, so the +1 gives 5 to 9 inclusive.
        heChengNum = num != -1? num : UnityEngine.Random.Range(minHeChengNum, maxHeChengNum + 1);    
        writeData();
    }

    public static int HeChengNumtoVideo { get {
            if(heChengNumToVideo == -99)
            {
                SetMaxHeChengtoVideo();
            }
            return heChengNumToVideo;
        }
        set {   
            heChengNumToVideo = value;
            writeData();        
        }
    }

    public static void SetMaxHeChengtoVideo()
    {
        int num = BraleTecHttpSettingData.GetSetting_Num("new_fullscreen_times");
        // Fallback range is 15 to 21 inclusive.
        heChengNumToVideo = num != -1 ? num : UnityEngine.Random.Range(minHeChengNumToVideo, maxHeChengNumoVideo + 1);
        writeData();
    }

    public static int BuyNum
    {
        get
        {
            if (buyNum == -99)
            {
                SetMaxBuyNum();
            }
            return buyNum;
        }
        set
        {
            buyNum = value;
            writeData();
        }
    }

    public static void SetMaxBuyNum()
    {
        int num = BraleTecHttpSettingData.GetSetting_Num("build_jump");
        // Fallback range is 20 to 26 inclusive.
        buyNum = num!=-1 ? num : UnityEngine.Random.Range(minBuyNum, maxBuyNum + 1);
        writeData();
    }

    public static int CloseNum
    {
        get
        {
            if (closeNum == -99)
            {
                SetMaxCloseNum();
            }
            return closeNum;
        }
        set
        {
            closeNum = value;
            writeData();
        }
    }

    public static void SetMaxCloseNum()
    {
        int num = BraleTecHttpSettingData.GetSetting_Num("new_close_red_fullscreen");
        // Fallback range is 5 to 10 inclusive.
        closeNum = num !=-1 ? num : UnityEngine.Random.Range(minCloseNum, maxCloseNum + 1);
        writeData();
    }

    //新手红包视频数量
    public static int RedBoxNum
    {
        get
        {
            return redBoxNum;
        }
        set
        {
            redBoxNum = value;
            writeData();
        }
    }
    public static void SetMaxRedBoxNum()
    {
        // Range is 1 to 4 inclusive. The value stays only in memory until some other write saves
        // it.
        redBoxNum = UnityEngine.Random.Range(min_in_RedBoxNum, max_in_RedBoxNum + 1);
    }

    //砖块红包  
    public static int BlockHongbaoNum
    {
        get
        {
            return blockHongbaoNum;
        }
        set
        {
            blockHongbaoNum = value;
            writeData();
        }
    }

    //游戏奖励
    public static int RewardNum
    {
        get
        {
            return rewardNum;
        }
        set
        {
            rewardNum = value;
            writeData();
        }
    }

    public static int InterNum
    {
        get
        {
            if (interNum == -99)
            {
                SetMaxinterNum();
            }
            return interNum; 
        }
        set
        {
            interNum = value;
            writeData();
        }
    }

    public static void SetMaxinterNum()
    {
        int num = BraleTecHttpSettingData.GetSetting_Num("interstitial_times");
        // Without a server value the fallback is a fixed 1, not a random pick.
        interNum = num!= -1? num : 1;
        writeData();
    }

    //切换棋盘次数限制
    private static void SetMaxQiPan_VideoNum()
    {
        int num = BraleTecHttpSettingData.GetSetting_Num("chess_video_time");
        // Fallback range is 3 to 5 inclusive, e.g. 4 gives four interstitial switches, then a
        // video on the fifth.
        qiPan_VideoNum = num != -1? num : UnityEngine.Random.Range(minQiPan_VideoNum, maxQiPan_VideoNum + 1);
        writeData();
    }   
    
    //0. 无视频或插屏则启动默认
    //1.有视频数量则播放视频
    //2.超出视频数量循环播放插屏
    public static int OpenQiPanType(bool isMaxAD)
    {
        // Lazy init of the countdown before it is consulted.
        if (qiPan_VideoNum == -99) { SetMaxQiPan_VideoNum(); }
        int qiPanType = 0;
  

        // Videos are considered only while the daily video budget remains and the caller does not
        // pass isMaxAD. Otherwise only interstitials are tried.
        if (QiPan_PlayVideoNum > 0 && !isMaxAD)
        {
            // While the countdown is above zero, each switch shows an interstitial and counts
            // down. If interstitials are used up, it returns 0 and the countdown stays put.
            if (qiPan_VideoNum > 0)
            {
                if (QiPan_PlayInterNum > 0)
                {
                    qiPanType = 2;//插屏
                    QiPan_PlayInterNum--;
                    qiPan_VideoNum--;
                }
                else
                {
                    qiPanType = 0; //没就启动默认
                }
            }
            else
            {
                // When the countdown reaches zero, a video plays, one daily video is spent and a
                // new countdown is drawn and saved.
                qiPanType = 1;//视频
                QiPan_PlayVideoNum--;
                SetMaxQiPan_VideoNum();
            }
        }
        else
        {
            if(QiPan_PlayInterNum > 0)
            {
                qiPanType = 2; //插屏
                QiPan_PlayInterNum--;
            }
            else
            {
                qiPanType = 0; //没就启动默认
            }
        }

        // Saves on every call, even when type 0 changed nothing.
        writeData();

        return qiPanType;
    }

    public static int ADDHP_VideoTime
    {
        get
        {
            // Uses the server's "everyday_incr_power", or 99 when absent. The two properties below
            // follow the same pattern.
            if(addHP_Video == -99)
            {
                int num = BraleTecHttpSettingData.GetSetting_Num("everyday_incr_power");
                addHP_Video = num != -1 ? num : 99;
                writeData();
            }
            return addHP_Video;
        }
        set
        {
            addHP_Video = value;
            writeData();
        }
    }

    public static int Max_Hecheng_fullvideo { 
        get{

            if(max_Hecheng_fullvideo == -99)
            {
                int num = BraleTecHttpSettingData.GetSetting_Num("max_compose_fullvideo");
                max_Hecheng_fullvideo = num != -1 ? num : 99;
                writeData();
            }
            return max_Hecheng_fullvideo;

        }  
        set{
            max_Hecheng_fullvideo = value;
            writeData();
        }  
    }

    public static int Max_close_red_fullscreen { 
        get{

            if(max_close_red_fullscreen == -99)
            {
                int num = BraleTecHttpSettingData.GetSetting_Num("max_close_red_fullscreen");
                max_close_red_fullscreen = num != -1 ? num : 99;
                writeData();
            }
            return max_close_red_fullscreen;

        }  
        set{
            max_close_red_fullscreen = value;
            writeData();
        }  
    }

    //加载数据
    public static void loading_UserData()
    {
        if (PlayerPrefs.HasKey(dataUrl) && PlayerPrefs.GetString(dataUrl) != "")
        {
            readData();
        }
        else { initData(); }
    }//over加载数据

    public static void DataUpdate()
    {
        // Daily refill: hongbao, block, reward and board counters return to their maximums. Lazily
        // chosen counters such as heChengNum keep their value.
        hongbaoNum = maxHongbaoNum;
        blockHongbaoNum = maxBlockHongbaoNum;
        rewardNum = maxRewardNum;

        QiPan_PlayVideoNum = max_QiPan_PlayVideoNum;
        QiPan_PlayInterNum = max_QiPan_PlayInterNum;        

        // These three are reread from server settings on each reset, so a changed server value
        // applies from the next reset; -1 falls back to 99.
        int _add_HP_Video = BraleTecHttpSettingData.GetSetting_Num("everyday_incr_power");
        addHP_Video = _add_HP_Video != -1 ? _add_HP_Video : 99;

        int _max_Hecheng_fullvideo = BraleTecHttpSettingData.GetSetting_Num("max_compose_fullvideo");
        max_Hecheng_fullvideo = _max_Hecheng_fullvideo != -1 ? _max_Hecheng_fullvideo : 99;

        int _max_close_red_fullscreen = BraleTecHttpSettingData.GetSetting_Num("max_close_red_fullscreen");
        max_close_red_fullscreen = _max_close_red_fullscreen != -1 ? _max_close_red_fullscreen : 99;

        Debug.Log("@@@_test_" + addHP_Video + "_" + max_Hecheng_fullvideo +"_"+ max_close_red_fullscreen);
        writeData();
    }

    //初始本地化数据
    private static void initData()
    {
        // A fresh save fills only these counters. The remaining -99 fields are picked lazily on
        // first read.
        hongbaoNum = maxHongbaoNum;
        SetMaxHeCheng();
        SetMaxQiPan_VideoNum();
        QiPan_PlayVideoNum = max_QiPan_PlayVideoNum;
        QiPan_PlayInterNum = max_QiPan_PlayInterNum;
        blockHongbaoNum = maxBlockHongbaoNum;
        rewardNum = maxRewardNum;
        writeData();
    }

    //读取本地化数据
    private static void readData()
    {
        // Each key is read only if present, so an older save missing a key keeps the in-memory
        // default, e.g. -99 for addHP_Video, which its getter then fills.
        JsonObject obj = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(PlayerPrefs.GetString(dataUrl));
        if (obj.ContainsKey("hongbaoNum"))
        {
            hongbaoNum = obj.GetInt("hongbaoNum"); //读取红包分配 
        }
        if (obj.ContainsKey("heChengNum"))
        {
            heChengNum = obj.GetInt("heChengNum"); //读取合成提示视频数量  
        }
        if (obj.ContainsKey("heChengNumToVideo"))
        {
            heChengNumToVideo = obj.GetInt("heChengNumToVideo"); //读取合成视频数量  
        }
        if (obj.ContainsKey("buyNum"))
        {
            buyNum = obj.GetInt("buyNum"); //读取广告购买数量  
        }
        if (obj.ContainsKey("blockHongbaoNum"))
        {
            blockHongbaoNum = obj.GetInt("blockHongbaoNum"); //砖块红包分配 
        }
        if (obj.ContainsKey("closeNum"))
        {
            closeNum = obj.GetInt("closeNum"); //读取广告关闭数量  
        }
        if (obj.ContainsKey("rewardNum"))
        {
            rewardNum = obj.GetInt("rewardNum"); //读取游戏奖励分配      
        }
        if (obj.ContainsKey("redBoxNum"))
        {
            redBoxNum = obj.GetInt("redBoxNum"); //读取新手红包视频数量  
        }

        if (obj.ContainsKey("qiPan_VideoNum"))
        {
            qiPan_VideoNum = obj.GetInt("qiPan_VideoNum"); //看一次视频扣去几次进入视频环节  
        }
        if (obj.ContainsKey("QiPan_PlayInterNum"))
        {
            QiPan_PlayInterNum = obj.GetInt("QiPan_PlayInterNum"); //插屏的数量  
        }
        if (obj.ContainsKey("QiPan_PlayVideoNum"))
        {
            QiPan_PlayVideoNum = obj.GetInt("QiPan_PlayVideoNum"); //视频的数量  
        }

        if (obj.ContainsKey("addHP_Video"))
        {
            addHP_Video = obj.GetInt("addHP_Video"); //加体力的视频次数
        }
        if (obj.ContainsKey("max_Hecheng_fullvideo"))
        {
            max_Hecheng_fullvideo = obj.GetInt("max_Hecheng_fullvideo"); //合成满上限观看视频的次数
        }
        if (obj.ContainsKey("max_close_red_fullscreen"))
        {
            max_close_red_fullscreen = obj.GetInt("max_close_red_fullscreen"); //关闭红包 视屏广告的次数
        }
    }

    //重写数据
    private static void writeData()
    {
        // Every field is written each time, including -99 sentinels, which readData restores as
        // still unchosen.
        JsonObject obj = new JsonObject();

        obj.Add("hongbaoNum", hongbaoNum);
        obj.Add("heChengNum", heChengNum);
        obj.Add("heChengNumToVideo", heChengNumToVideo);
        obj.Add("closeNum", closeNum);
        obj.Add("buyNum", buyNum);
        obj.Add("qiPan_VideoNum", qiPan_VideoNum);
        obj.Add("QiPan_PlayInterNum", QiPan_PlayInterNum);
        obj.Add("QiPan_PlayVideoNum", QiPan_PlayVideoNum);
        obj.Add("rewardNum", rewardNum);
        obj.Add("blockHongbaoNum", blockHongbaoNum);
        obj.Add("redBoxNum", redBoxNum);
        obj.Add("addHP_Video", addHP_Video);
        obj.Add("max_Hecheng_fullvideo", max_Hecheng_fullvideo);
        obj.Add("max_close_red_fullscreen", max_close_red_fullscreen);
        string strData = obj.ToString();
        PlayerPrefs.SetString(dataUrl, strData);
    }
}
