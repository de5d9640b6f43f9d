// 启动, 微信登录, 新手引导, 离线奖励, 存档与新的一天
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    /// <summary>
    /// PlayerPrefs keys of the settings and offline saves, read and edited through Game.Store and
    /// Game.Edit.
    /// </summary>
    const string Setting = "braleTec_QMPPL_BaiscSettingData", OffLine = "braleTec_SynthesisBall_OffLine_Data";
    static string Today { get { return DateTime.Now.ToShortDateString(); } }

    /// <summary>
    /// Moves the saved GameOverTime back by the given minutes in ticks, as if the player had been
    /// away that long.
    /// </summary>
    static void Away(int minutes) { Game.Edit(OffLine, "GameOverTime", Game.Store(OffLine).GetLong("GameOverTime") - TimeSpan.FromMinutes(minutes).Ticks); }

    /// <summary>
    /// Requests to this address are used where the server must be unreachable.
    /// </summary>
    const string NoServer = "http://127.0.0.1:1/";

    [Fact]
    public void FreshStartShowsAuthorizationThenLoginEntersGameWithGuide()
    {
        using (var g = new Game())
        {
            g.Run("wait 2");
            Assert.Contains("微信授权登录", g.Look());
            Assert.Null(Game.Find("SynthesisMgr"));
            g.Run("tap loading OpenAgreementWindow");
            Assert.Contains("agreementWindow/lbTitle: 用户协议", g.Look());
            g.Run("tap loading CloseAgreementWindow");
            Assert.DoesNotContain("agreementWindow", g.Look());
            // The progress bar is full before authorization.
            Assert.Equal(1f, loading._Ins.progress.fillAmount);
            g.Run("tap loading onAuthorization", "wait 2");
            Assert.Equal(1, BraleTecBasicData.PlayerGuide);
            // Logging in registers the player's openid with the server.
            Assert.True(Game.server.users.ContainsKey(BraleTecUseInfo.myUserInfo().openid));
            Assert.Contains("合成球球赚红包", g.Look());
            g.Restart();
            Assert.NotNull(Game.Find("SynthesisMgr"));
            // After a restart the saved login skips the authorization screen.
            Assert.DoesNotContain("微信授权登录", g.Look());
        }
    }

    [Fact]
    public void ServerSettingsReachSettingDataAndCashTiers()
    {
        using (var g = new Game())
        {
            string file = Game.server.settingsFile, mine = Path.Combine(g.dir, "settings.json");
            // Copies the settings with three text replacements: 45 for power_back_time, 7 videos
            // for the existing 100-money tier, and an appended tier with goods_id 10.
            File.WriteAllText(mine, File.ReadAllText(file).Replace("\"power_back_time\": 30", "\"power_back_time\": 45")
                .Replace("\"money\": 100, \"video\": 5,", "\"money\": 100, \"video\": 7,")
                .Replace("]", ", {\"money\": 100, \"video\": 30, \"goods_id\": 10, \"pass\": 0}]"));
            Game.server.settingsFile = mine;
            try
            {
                // The edited file serves only this restart; finally puts the original back even if
                // the restart throws.
                g.Restart();
            }
            finally
            {
                Game.server.settingsFile = file;
            }
            // power_back_time from the server becomes MaxAddHPTime.
            Assert.Equal(45f, BraleTecBasicData.MaxAddHPTime);
            // 1 元一档: 服务器改了 4 号的视频数, 加了 10 号
            Assert.Equal(new object[] { 4, 4, 100, 7 }, BraleTecCashDictiorData.GetCashOutLevel(2));
            // 再开: 存档里的 10 号还在, 4 号照服务器现在的说法
            g.Restart();
            // With the original settings served, the video count returns to 5.
            Assert.Equal(new object[] { 4, 4, 100, 5 }, BraleTecCashDictiorData.GetCashOutLevel(2));
        }
    }

    [Fact]
    public void WithoutServerLocalDateKeepsTheDayAndLoginFails()
    {
        using (var g = new Game())
        {
            string live = NetMgr.serverUrl;
            // Clearing PlayerPrefs leaves no saved date, so the date must come from somewhere
            // else.
            PlayerPrefs.DeleteAll();
            g.Restart(NoServer);
            // With no server, the saved date is taken from the local clock.
            Assert.Equal(Today, Game.Store(Setting).GetString("setting_Time"));
            g.Run("tap loading onAuthorization");
            Assert.Contains("网络异常，请检查网络后重试", g.Look());
            g.Run("wait 2");
            Assert.Contains("微信授权登录", g.Look());
            // A failed login leaves the guide at step 0.
            Assert.Equal(0, BraleTecBasicData.PlayerGuide);

            // 服务器回来就能登录; 第二天服务器又断了, 按本地日期换天
            NetMgr.serverUrl = live;
            g.LogIn();
            g.Run("tap CanvasBottomBox OpenWallet", "tap GetCostWindow(Clone) ShowCost", "wait 2");
            // Claiming one envelope takes the count from 10 to 9.
            Assert.Equal(9, BraleTecGetCostData.HongbaoNum);
            Game.Yesterday();
            g.Restart(NoServer);
            // The local date alone is enough to start a new day and refill the count to 10.
            Assert.Equal(10, BraleTecGetCostData.HongbaoNum);
            Assert.Equal(Today, Game.Store(Setting).GetString("setting_Time"));
        }
    }

    [Fact]
    public void GuideLeadsFromCashOutTipThroughBuyMergeAndBall()
    {
        using (var g = new Game())
        {
            g.LogIn(1);
            // LogIn(1) starts at the cash-out tip step.
            Assert.Contains("lbTips: 合成球球赚红包，红包可以提现", g.Look("CanvasMask"));
            // 遮罩盖住的按钮按不到
            Assert.Contains("BtnBuy 被遮住", g.Said("tap BtnBuy BuyItemBall"));
            Assert.Equal(20, BraleTecBasicData.PlayerHP);
            g.Run("tap NewplayerMaskMgr nextNewPlayerGuider");
            Assert.Equal(2, BraleTecBasicData.PlayerGuide);
            Assert.DoesNotContain("点击继续", g.Look("CanvasMask"));
            Assert.Contains("lbTips: 点击购买球球", g.Look("CanvasMask"));
            g.Run("tap BtnBuy BuyItemBall", "wait 1");
            Assert.Contains("lbTips: 拖动两个相同的球球进行合成", g.Look("CanvasMask"));
            Assert.Contains("被遮住", g.Said("tap TopBoxMgr OpenSettingsWindow"));
            g.Run("drag Box0/0 Box1");
            // A finished merge moves the guide to step 4 and clears the mask.
            Assert.Equal(4, BraleTecBasicData.PlayerGuide);
            Assert.Equal("", g.Look("CanvasMask"));
            g.Run("wait 2");
            // Two seconds later step 5 shows the pinball hint.
            Assert.Equal(5, BraleTecBasicData.PlayerGuide);
            Assert.Contains("lbTips: 合成的球球会进入弹球区撞击方块赚红包", g.Look("CanvasMask"));
            g.Run("wait 3", "tap TopBoxMgr OpenSettingsWindow");
            // After 3 more seconds the mask is gone and buttons such as settings respond again.
            Assert.Equal("", g.Look("CanvasMask"));
            Assert.NotNull(Game.Find("SettingWindow(Clone)"));
        }
        // 另一台新手机: 按第0步照亮的提现图标, 打开提现并关掉遮罩
        using (var g = new Game())
        {
            g.LogIn(1);
            g.Run("tap Top_TixianIcon OpenCastOutWindow");
            Assert.NotNull(Game.Find("CashOutWindow(Clone)"));
            // Opening cash-out at step 0 also removes the mask.
            Assert.Null(Game.Find("b_Mask"));
        }
    }

    [Fact]
    public void GuideStepsWaitForTheirOwnActionAndAnyOtherStepSkipsTo99()
    {
        using (var g = new Game())
        {
            g.LogIn(1);
            g.Run("tap BtnBuy BuyItemBall", "wait 1");
            // Buying during step 1 does not advance the guide.
            Assert.Equal(1, BraleTecBasicData.PlayerGuide);
            Assert.Contains("合成球球赚红包", g.Look("CanvasMask"));
            g.Run("tap NewplayerMaskMgr nextNewPlayerGuider", "tap BtnBuy BuyItemBall", "wait 1");
            // 拖到空格子: 球回原位, 引导还等着合成
            g.Run("drag Box0/0 Box5", "wait 1");
            // A drag to an empty box leaves the guide at step 3.
            Assert.Equal(3, BraleTecBasicData.PlayerGuide);
            Assert.NotNull(Game.Find("Box0/0"));
            Assert.Contains("拖动两个相同的球球进行合成", g.Look("CanvasMask"));
            // 引导中途退出, 再进来就跳过引导
            g.Restart();
            // Restarting in the middle of the guide skips it, setting 99.
            Assert.Equal(99, BraleTecBasicData.PlayerGuide);
            Assert.Equal("", g.Look("CanvasMask"));
        }
    }

    [Fact]
    public void AwayFiveMinutesOffersOfflineHp()
    {
        using (var g = new Game())
        {
            g.LogIn();
            g.Run("quit");
            Away(5);
            g.Start();
            g.Run("wait 2");
            // Five minutes away offer +1 directly or +4 by video.
            Assert.Contains("lbBasicReward: +1", g.Look("offLineWindow(Clone)"));
            Assert.Contains("lbDoubleReward: +4", g.Look("offLineWindow(Clone)"));
            g.Run("tap offLineWindow(Clone) GetBasic");
            // The direct claim takes HP from 20 to 21.
            Assert.Equal(21, BraleTecBasicData.PlayerHP);
            Assert.Contains("AddLifeWindow(Clone)/lbTips: +1", g.Look("UIMgr"));
            Assert.Null(Game.Find("offLineWindow(Clone)"));
        }
    }

    [Fact]
    public void OfflineOnResumeNeedsGuideDoneAndFourMinutesAndPaysFourTimesByVideo()
    {
        using (var g = new Game())
        {
            g.LogIn(1);
            g.Run("tap NewplayerMaskMgr nextNewPlayerGuider", "pause");
            Away(5);
            g.Run("resume", "wait 1");
            // Resuming while the guide is unfinished shows no offline offer.
            Assert.Null(Game.Find("offLineWindow(Clone)"));
            g.Run("quit");
            g.Start();
            g.Run("wait 2", "pause");
            Away(3);
            g.Run("resume", "wait 1");
            // After the restart the guide counts as done, but 3 minutes away is under the 4-minute
            // threshold.
            Assert.Null(Game.Find("offLineWindow(Clone)"));
            // 离开再久也只算 20 分钟
            g.Run("pause");
            Away(60);
            g.Run("resume", "wait 1");
            // Sixty minutes away are counted as 20.
            Assert.Contains("lbDoubleReward: +20", g.Look("offLineWindow(Clone)"));
            g.Run("tap offLineWindow(Clone) GetDouble");
            Assert.Equal(20, BraleTecBasicData.PlayerHP);
            g.Run("wait 1.5");
            // The doubled reward arrives after a delay, taking HP from 20 to 40.
            Assert.Equal(40, BraleTecBasicData.PlayerHP);
            Assert.Contains("AddLifeWindow(Clone)/lbTips: +20", g.Look("UIMgr"));
            Assert.Null(Game.Find("offLineWindow(Clone)"));
        }
    }

    [Fact]
    public void StoresSurviveRestartAndANewDayResetsDailyCounts()
    {
        using (var g = new Game())
        {
            g.LogIn();
            // Builds a state touching each store: a merged ball, a wallet envelope, a sign-in and
            // one turntable spin.
            g.Run("tap BtnBuy BuyItemBall", "wait 1", "drag Box0/0 Box1", "wait 3",
                "tap CanvasBottomBox OpenWallet", "tap GetCostWindow(Clone) ShowCost", "wait 2",
                "tap CanvasBottomBox OpenIllustratedWindow", "tap SigninWindow(Clone) btnSignin", "tap GetCostWindow(Clone) ShowCost", "wait 2",
                "tap CanvasBottomBox OpenTurnTableWindow", "tap turnTableWindow(Clone) startTurn", "wait 8");
            // Concatenates several panels so that one string comparison covers all of them.
            Func<string> seen = () => g.Look("SynthesisMgr") + g.Look("TopBoxMgr") + g.Look("PlayMgr") + g.Look("BtnBuy");
            string was = seen(), bar = g.Look("CanvasBottomBox");
            Assert.Contains("Box1/Item(Clone)/LbLevel: 2", was);
            int records = braleTecWalletData.myWalleData().Count;
            // One spin leaves 9 turntable turns, and signing in removes the sign red point.
            Assert.Contains("RedPointNum_TurnTable: 9", bar);
            Assert.DoesNotContain("RedPoint_Sign", bar);
            g.Restart();
            Assert.Equal(was, seen());
            Assert.Equal(bar, g.Look("CanvasBottomBox"));
            Assert.Equal(1, BraleTecMissonData.MissonList.Find(m => m.name == "领红包").nowTime);
            // A restart changes neither the panels nor the mission count nor the wallet records.
            Assert.Equal(records, braleTecWalletData.myWalleData().Count);

            // 存档的日子是昨天: 每日次数回满, 签到进到第 2 天, 其余照旧, 服务器收到新的一天
            int notices = Game.server.newPlayers.Count;
            Game.Yesterday();
            g.Restart();
            Assert.Equal(was, seen());
            Assert.Contains("RedPointNum_TurnTable: 10", g.Look("CanvasBottomBox"));
            Assert.Contains("RedPointNum_Sign: 1", g.Look("CanvasBottomBox"));
            Assert.Equal(10, BraleTecGetCostData.HongbaoNum);
            Assert.True(BraleTecMissonData.MissonList.TrueForAll(m => m.nowTime == 0));
            Assert.Equal(2, BraleTecSigninData.SigninToday);
            Assert.Equal(records, braleTecWalletData.myWalleData().Count);
            // The server receives exactly one new-day notice and the saved date becomes today.
            Assert.Equal(notices + 1, Game.server.newPlayers.Count);
            Assert.Equal(Today, Game.Store(Setting).GetString("setting_Time"));
        }
    }
}
