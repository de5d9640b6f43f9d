/*
 * Wraps the ad, analytics, tracking and WeChat SDKs, and posts login, new-player, game-setting and
 * cash-out requests through NetMgr. Awake keeps the first instance as ins across scene loads and
 * destroys the objects of later duplicates. Update ticks the ad SDK every frame. Results come back
 * through callbacks: a finished reward video credits a video coin before the caller's callback; a
 * successful login saves the user info and notifies the loading screen; a successful cash-out
 * opens the success window before ok runs.
 */
using System.Collections;
using PhoneSdk;
using SimpleJson;
using UnityEngine;

//广告  统计  投放追踪  微信登录  提现  游戏设置
public class AsMgr : MonoBehaviour
{
    public static AsMgr ins;

    void Awake()
    {
        // The whole duplicate GameObject is destroyed. The return keeps ins pointing at the first
        // instance.
        if (ins != null && ins != this)
        {
            Destroy(gameObject);
            return;
        }
        ins = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// The ad SDK is ticked with unscaled delta time, so it keeps running when timeScale is 0.
    /// </summary>
    void Update()
    {
        //广告SDK的回报在主线程发出
        AdSdk.Tick(Time.unscaledDeltaTime);
    }

    //开屏广告
    public void showSplashAd()
    {
        AdSdk.ShowSplash();
    }

    //激励视频  看完加一个视频币
    public void showVideoAd(string scene, CallBack done)
    {
        // AddVideoCount runs before done, so the caller already sees the new video count.
        AdSdk.ShowRewardVideo(scene, () =>
        {
            BraleTecCashDictiorData.AddVideoCount();
            done();
        });
    }

    //全屏视频  关闭后回调
    public void showWindowAD(string scene, CallBack done)
    {
        AdSdk.ShowFullScreenVideo(scene, () =>
        {
            done();
        });
    }

    //插屏  等待时间后弹出
    public void showInterstitialAdWaitTime(string scene, float wait)
    {
        // The coroutine runs on this persistent object. WaitForSeconds counts scaled time, so the
        // delay stretches if timeScale changes.
        StartCoroutine(showInterstitial(scene, wait));
    }

    IEnumerator showInterstitial(string scene, float wait)
    {
        yield return new WaitForSeconds(wait);
        AdSdk.ShowInterstitial(scene);
    }

    //友盟统计
    public void statisticalYMEvents(string id, string value)
    {
        AnalyticsSdk.Event(id, value);
    }

    //投放追踪
    public void setTrackingEvent(CostType type, string value = null)
    {
        // The CostType enum name itself is sent as the event string.
        TrackingSdk.SetEvent(type.ToString(), value);
    }

    public void setTrackingRegisterWithAccountID()
    {
        // This reads the openid saved at login, so it has to run after a successful login.
        TrackingSdk.SetRegisterWithAccountID(BraleTecUseInfo.myUserInfo().openid);
    }

    //获取游戏设置  失败返回 "null"
    public void gameSetting(CallBack<string> back)
    {
        JsonObject jsonObject = new JsonObject();
        jsonObject.Add("os", BraleTecDataMgr.myPlatformData.os);
        jsonObject.Add("game", BraleTecDataMgr.myPlatformData.game);
        jsonObject.Add("channel", BraleTecDataMgr.myPlatformData.channel);

        // On failure the callback gets the literal string "null", not a null reference, so callers
        // must compare against that text.
        NetMgr.post("gameSetting", jsonObject.ToString(), (string res) =>
        {
            back(res);
        }, () =>
        {
            back("null");
        });
    }

    //新玩家 或 新的一天
    public void UploadforNewplay()
    {
        JsonObject jsonObject = new JsonObject();
        jsonObject.Add("openid", BraleTecUseInfo.myUserInfo().openid);
        jsonObject.Add("os", BraleTecDataMgr.myPlatformData.os);
        jsonObject.Add("game", BraleTecDataMgr.myPlatformData.game);
        jsonObject.Add("channel", BraleTecDataMgr.myPlatformData.channel);

        NetMgr.post("newPlayer", jsonObject.ToString(), (string res) =>
        {
            Debug.Log("@___UploadforNewplay__" + res);
        }, () => { });
    }

    //微信登录
    public void OnWX_login()
    {
        string code = WeChatSdk.Login();

        JsonObject jsonObject = new JsonObject();
        jsonObject.Add("code", code);

        NetMgr.post("login", jsonObject.ToString(), (string res) =>
        {
            JsonObject resObject = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(res);
            // A response code of 0 means success. Any other code shows a retry tip, and the
            // network-failure callback shows a different tip.
            if (resObject.GetInt("code") == 0)
            {
                JsonObject dataObject = resObject.GetJsonObject("data");
                UserInfo userInfo = new UserInfo();
                userInfo.openid = dataObject.GetString("openid");
                userInfo.nickName = dataObject.GetString("nickName");
                userInfo.headImgUrl = dataObject.GetString("headImgUrl");
                userInfo.inviteCode = dataObject.GetString("inviteCode");
                BraleTecUseInfo.saveUserInfo(userInfo);

                // The user info is saved before AuthorizationSuccess is called, so the loading
                // screen can read it there.
                loading._Ins.AuthorizationSuccess();
            }
            else
            {
                loading._Ins.ShowCommonNews("登录失败，请重试");
            }
        }, () =>
        {
            loading._Ins.ShowCommonNews("网络异常，请检查网络后重试");
        });
    }

    //提现
    public void uploadCash(int money, int goodsId, CallBack ok, CallBack fail)
    {
        JsonObject jsonObject = new JsonObject();
        jsonObject.Add("openid", BraleTecUseInfo.myUserInfo().openid);
        jsonObject.Add("money", money);
        jsonObject.Add("goods_id", goodsId);

        NetMgr.post("cash", jsonObject.ToString(), (string res) =>
        {
            JsonObject resObject = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(res);
            if (resObject.GetInt("code") == 0)
            {
                // The success window opens before ok runs. A nonzero code and a network failure
                // both end in fail.
                UIMgr.ins.ShowUI(GameUIType.CashOutSuccess);
                ok();
            }
            else
            {
                fail();
            }
        }, () =>
        {
            fail();
        });
    }
}
