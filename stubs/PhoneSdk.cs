// 替身: 手机端的外部 SDK (AsMgr 背后的广告 SDK: 激励视频/全屏视频/插屏/开屏; 友盟统计; 热云类的投放追踪; 微信登录).
// 广告不真的播放: 激励视频和全屏视频在 videoSeconds 秒后回报"看完/关闭"; 回报只在 Tick 里发出,
// 由 AsMgr 每帧调用, 所以回调和游戏在同一个线程. 统计和追踪事件用 Debug.Log 记下.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PhoneSdk
{
    public static class AdSdk
    {
        //一个视频广告播放的秒数
        public static float videoSeconds = 1f;

        static float clock = 0;
        internal static List<KeyValuePair<float, Action>> pending = new List<KeyValuePair<float, Action>>();

        public static void ShowSplash()
        {
            Debug.Log("[AdSdk] 开屏广告");
        }

        //激励视频, 看完后回调
        public static void ShowRewardVideo(string scene, Action watched)
        {
            Debug.Log("[AdSdk] 激励视频: " + scene);
            // No video plays, unlike a real ad SDK. watched runs from Tick once the ticked time
            // reaches videoSeconds, and it never runs if Tick is not called.
            pending.Add(new KeyValuePair<float, Action>(clock + videoSeconds, watched));
        }

        //全屏视频, 关闭后回调
        public static void ShowFullScreenVideo(string scene, Action closed)
        {
            Debug.Log("[AdSdk] 全屏视频: " + scene);
            pending.Add(new KeyValuePair<float, Action>(clock + videoSeconds, closed));
        }

        public static void ShowInterstitial(string scene)
        {
            Debug.Log("[AdSdk] 插屏广告: " + scene);
        }

        //每帧推进时间, 发出到期的回报
        public static void Tick(float deltaTime)
        {
            clock += deltaTime;
            List<KeyValuePair<float, Action>> due = pending.FindAll(p => p.Key <= clock);
            pending.RemoveAll(p => p.Key <= clock);
            foreach (KeyValuePair<float, Action> p in due)
            {
                Debug.Log("[AdSdk] 广告播放完毕");
                p.Value();
            }
        }
    }

    //友盟统计
    public static class AnalyticsSdk
    {
        public static void Event(string id, string value)
        {
            Debug.Log("[AnalyticsSdk] " + id + " = " + value);
        }
    }

    //投放追踪
    public static class TrackingSdk
    {
        public static void SetEvent(string name, string value)
        {
            Debug.Log("[TrackingSdk] event " + name + " = " + value);
        }

        public static void SetRegisterWithAccountID(string accountId)
        {
            Debug.Log("[TrackingSdk] register " + accountId);
        }
    }

    //微信登录: 授权后交回一个登录 code, 同一台机器同一个用户总是同一个 code
    public static class WeChatSdk
    {
        public static string user = Environment.UserName;

        public static string Login()
        {
            // A real WeChat login code is single-use, but this one is the same string on every
            // call.
            string code = "wx_" + user;
            Debug.Log("[WeChatSdk] 授权成功, code = " + code);
            return code;
        }
    }
}
