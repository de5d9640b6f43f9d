/*
 * Runs the startup scene. Start shows a splash ad if an ad manager exists, loads user data and
 * calls GoToMap. GoToMap hides the agreement UI, sends the game-settings request and starts
 * loading "Game" with activation held back. Once loading reaches 0.9, the scene is activated at
 * once, or only after AuthorizationSuccess if the player must log in first. The settings callback
 * parses server JSON, or falls back to the local date, to record the first-play date and report
 * new players.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SimpleJson;

public class loading : MonoBehaviour
{
    public static loading _Ins;
    /// <summary>
    /// Set by loadScene and used later by AuthorizationSuccess, which needs loadScene to have
    /// started first.
    /// </summary>
    AsyncOperation asyncOperation;
    public GameObject progressBackground;
    public Image progress;

    public GameObject Authorization;    //授权页面
    public GameObject btnAgreement;     //点击进入按钮
    public GameObject agreementWindow;  //服务协议
    public Transform agreementContent;
    void Awake()
    {
        _Ins = this;
    }

    void Start()
    {
        if (AsMgr.ins)
        {
            AsMgr.ins.showSplashAd();
        }

        BraleTecDataMgr.loading_UserData();

        GoToMap();
    }

    void Update()
    {

    }

    public void GoToMap()
    {
        progressBackground.SetActive(true);
        agreementWindow.SetActive(false);
        Authorization.SetActive(false);
        btnAgreement.SetActive(false);
        if (AsMgr.ins)
        {
            AsMgr.ins.statisticalYMEvents("all_loading_start", "1");

            if (BraleTecBasicData.PlayerGuide == 0)
            {
                AsMgr.ins.statisticalYMEvents("new_loading_start", "1");
            }

            // Without an ad manager instance, no settings request is made and gameSettingBack
            // never runs.
            AsMgr.ins.gameSetting(gameSettingBack);
        }

        progress.fillAmount = 0;
        StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
        asyncOperation = SceneManager.LoadSceneAsync("Game");

        // While activation is held, progress stops at 0.9 and isDone stays false, so the loop ends
        // through the break.
        asyncOperation.allowSceneActivation = false;

        while (!asyncOperation.isDone)
        {
            if (asyncOperation.progress >= 0.9f)
            {
                break;
            }

            // Moved up by 0.1 so the bar is full at 0.9 progress; for example, progress 0.45 shows
            // 0.55.
            progress.fillAmount = asyncOperation.progress + 0.1f;
            yield return null;
        }

        progress.fillAmount = 1;

        yield return new WaitForSeconds(0.1f);

        if (AsMgr.ins)
        {
            AsMgr.ins.statisticalYMEvents("all_loading_end", "1");

            if (BraleTecBasicData.PlayerGuide == 0)
            {
                AsMgr.ins.statisticalYMEvents("new_loading_end", "1");
            }
        }

        progressBackground.SetActive(false);

        // Otherwise the scene waits for the authorization flow to call AuthorizationSuccess.
        if (BraleTecDataMgr.isGreen || BraleTecUseInfo.checkHaveLogin())
        {
            asyncOperation.allowSceneActivation = true;
        }
        else
        {
            Authorization.SetActive(true);
            btnAgreement.SetActive(true);
        }
    }

    void System_gameSetting()
    {
        // Takes the seconds since the local-time epoch and adds them back to the same epoch, which
        // gives today's local date in the current culture's short format.
        DateTime startTimeHour = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long timestemp = (long)(System.DateTime.Now - startTimeHour).TotalSeconds;

        DateTime newStartTimeHour = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        string now = newStartTimeHour.AddSeconds(timestemp).ToShortDateString();

        // Only players at guide step 0 have this date written.
        if (BraleTecBasicData.PlayerGuide == 0)
        {
            BraleTecDataMgr.WriteSetData(now);
        }

        if (BraleTecDataMgr.isNewplayerUpload(now))
        {
            AsMgr.ins.UploadforNewplay();
        }
    }

    //微信授权登录
    public void onAuthorization()
    {
        AsMgr.ins.OnWX_login();
    }

    /// <summary>
    /// Reuses the first inactive child as a pooled tip and creates a new prefab only when none is
    /// free. Any inactive child must carry commonTips.
    /// </summary>
    public void ShowCommonNews(string news)
    {
        int childCount = transform.childCount;
        bool have = false;
        for (int i = 0; i < childCount; i++)
        {
            if (!transform.GetChild(i).gameObject.activeSelf)
            {
                transform.GetChild(i).gameObject.SetActive(true);
                transform.GetChild(i).GetComponent<commonTips>().showNews(news);
                have = true;
                break;
            }
        }

        if (have)
        {
            return;
        }

        GameObject cloneObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/ItemPrefab/NewsTipsItem"), Vector3.zero, Quaternion.identity);
        cloneObj.transform.SetParent(transform);
        cloneObj.transform.localPosition = Vector3.zero;
        cloneObj.transform.localScale = Vector3.one;
        cloneObj.GetComponent<commonTips>().showNews(news);
    }

    //授权成功返回
    public void AuthorizationSuccess()
    {
        // Advances the guide step and lets the held scene activate.
        AsMgr.ins.UploadforNewplay();
        AsMgr.ins.setTrackingRegisterWithAccountID();
        BraleTecBasicData.PlayerGuide++;
        asyncOperation.allowSceneActivation = true;
    }

    /// <summary>
    /// The literal "null" response goes to the local-date path, while a null or empty string does
    /// nothing. A response code other than 0 also falls back to the local date.
    /// </summary>
    private void gameSettingBack(string res)
    {
        if (res == "null")
        {
            System_gameSetting();
            return;
        }

        if (res != null && res != "")
        {
            JsonObject jsonObject = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(res);
            if (jsonObject.GetInt("code") == 0)
            {
                JsonObject dataObject = jsonObject.GetJsonObject("data");
                if (dataObject.ContainsKey("game_setting"))
                {
                    JsonObject game_setting = dataObject.GetJsonObject("game_setting");
                    BraleTecHttpSettingData.Build_HttpData(game_setting);

                    // The entries of cash_condition_3 are turned into VideoCashOutData and passed
                    // to BraleTecCashDictiorData.initForNet.
                    if (game_setting.ContainsKey("cash_condition_3"))
                    {
                        List<VideoCashOutData> list = new List<VideoCashOutData>();
                        List<object> cashList = game_setting.GetJsonArray("cash_condition_3");
                        for (int i = 0; i < cashList.Count; i++)
                        {
                            JsonObject jd = cashList[i] as JsonObject;
                            VideoCashOutData cashOutData = new VideoCashOutData();
                            cashOutData.money = jd.GetInt("money");
                            cashOutData.video = jd.GetInt("video");
                            cashOutData.pass = jd.GetInt("pass");
                            cashOutData.goods_id = jd.GetInt("goods_id");

                            list.Add(cashOutData);
                        }
                        BraleTecCashDictiorData.initForNet(list);
                    }

                    //服务器时间判断投放
                    if (!BraleTecDataMgr.isLocal)
                    {
                        if (dataObject.ContainsKey("timestemp"))
                        {
                            // The server value is in milliseconds: 86,400,000 becomes 86,400
                            // seconds, one day after the epoch.
                            long timestemp = dataObject.GetLong("timestemp") / 1000;
                            DateTime startTimeHour = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                            string now = startTimeHour.AddSeconds(timestemp).ToShortDateString();

                            if (BraleTecDataMgr.getNewPlayerGuide() == 0)
                            {
                                BraleTecDataMgr.WriteSetData(now);
                            }

                            if (BraleTecDataMgr.isNewplayerUpload(now))
                            {
                                AsMgr.ins.UploadforNewplay();
                                return;
                            }
                        }
                    }
                    else
                    {
                        System_gameSetting();
                        return;
                    }
                }
            }
            else
            {
                System_gameSetting();
            }
        }
    }

    /// <summary>
    /// Sends fixed request fields through NetMgr and reads cash_condition_2 instead of
    /// cash_condition_3. It does not call Build_HttpData. A failed request, or a response code
    /// other than 0, falls back to System_gameSetting.
    /// </summary>
    void Post_gameSetting()
    {
        JsonObject jsonObject = new JsonObject();

        jsonObject.Add("game", "kxpplhr");
        jsonObject.Add("os", 0);
        jsonObject.Add("channel", "tt");
        jsonObject.Add("option", "2");

        NetMgr.post("gameSetting", jsonObject.ToString(), (string res) =>
        {
            if (res != null && res != "")
            {
                JsonObject resObject = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(res);
                if (resObject.GetInt("code") == 0)
                {
                    JsonObject dataObject = resObject.GetJsonObject("data");
                    Debug.Log("@__kxpplhr__" + dataObject.ToString());

                    if (dataObject.ContainsKey("game_setting"))
                    {
                        JsonObject game_setting = dataObject.GetJsonObject("game_setting");
                        if (game_setting.ContainsKey("cash_condition_2"))
                        {
                            List<VideoCashOutData> list = new List<VideoCashOutData>();
                            List<object> cashList = game_setting.GetJsonArray("cash_condition_2");
                            for (int i = 0; i < cashList.Count; i++)
                            {
                                JsonObject jd = cashList[i] as JsonObject;
                                VideoCashOutData cashOutData = new VideoCashOutData();
                                cashOutData.money = jd.GetInt("money");
                                cashOutData.video = jd.GetInt("video");
                                cashOutData.pass = jd.GetInt("pass");
                                cashOutData.goods_id = jd.GetInt("goods_id");

                                list.Add(cashOutData);
                            }
                            BraleTecCashDictiorData.initForNet(list);
                        }

                        //服务器时间判断投放
                        if (!BraleTecDataMgr.isLocal && dataObject.ContainsKey("timestemp"))
                        {
                            long timestemp = dataObject.GetLong("timestemp") / 1000;
                            DateTime startTimeHour = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                            string now = startTimeHour.AddSeconds(timestemp).ToShortDateString();

                            if (BraleTecDataMgr.getNewPlayerGuide() == 0)
                            {
                                BraleTecDataMgr.WriteSetData(now);
                            }

                            if (BraleTecDataMgr.isNewplayerUpload(now))
                            {
                                AsMgr.ins.UploadforNewplay();
                                return;
                            }
                        }
                    }
                }
                else
                {
                    System_gameSetting();
                }
            }
        }, () =>
        {
            System_gameSetting();
        });
    }

    //打开用户协议
    public void OpenAgreementWindow()
    {
        agreementWindow.SetActive(true);
        // Moves the content back to its local origin each time the window opens.
        agreementContent.transform.localPosition = Vector3.zero;
    }
    //关闭用户协议
    public void CloseAgreementWindow()
    {
        agreementWindow.SetActive(false);
    }
}
