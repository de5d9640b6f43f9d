// 弹球场, 奖励窗口 (GetCost -> RewardBox) 与领红包
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FieldTests
{
    /// <summary>
    /// Collects each debug line once Field installs its logger; Ads and the Theory count entries in
    /// it. Xunit builds a new FieldTests for every test, so the list starts empty each time.
    /// </summary>
    List<string> log = new List<string>();

    // 登录; 存档里放下这些等级的球, 重开进程后它们在顶上等着. 日志记下 (广告)
    Game Field(params int[] balls)
    {
        // LogIn runs before the balls are stored, so they go into the logged-in save and only
        // reach the field when Restart reloads it.
        Game g = new Game().LogIn();
        foreach (int b in balls) BraleTecBallData.AddBall(b);
        g.Restart();
        // The logger is set after Restart, so only lines written from then on are collected.
        Debug.logger = s => log.Add(s);
        return g;
    }

    /// <summary>
    /// Matches by suffix, so a scene such as "激励视频: 大掉落红包" counts only lines that end with exactly
    /// that text.
    /// </summary>
    int Ads(string scene) { return log.Count(s => s.EndsWith(scene)); }

    /// <summary>
    /// Keeps the MapMgr lines that carry a number label, one per block; the array length is the
    /// block count and the second '/' segment of a line names the block.
    /// </summary>
    static string[] Blocks(Game g) { return g.Look("MapMgr").Split('\n').Where(l => l.Contains("lbNumber")).ToArray(); }

    /// <summary>
    /// Children of HPReward are read as reward icons still flying to the cash-out icon.
    /// </summary>
    static int Flying() { return CanvasNewsMgr.ins.HPReward.childCount; }

    /// <summary>
    /// The tests read index 0 as the wallet record written by the payout they just made.
    /// </summary>
    static walletData Record() { return braleTecWalletData.myWalleData()[0]; }

    static Rigidbody2D Shoot(Game g)
    {
        // Hitting Zone launches the ball at AllBallParent/0; its body is returned so callers can
        // compare the velocity with the arrow.
        g.Run("hit AllBallParent/0 Zone");
        return Game.Find("AllBallParent/0").GetComponent<Rigidbody2D>();
    }

    // 领取: 按领取, 等视频看完, 收下
    static void Claim(Game g)
    {
        // The 1.1-second wait lets the video finish; for video rewards RewardBoxWindow is not open
        // until then, so GetReward could not be tapped earlier.
        g.Run("tap GetCostWindow(Clone) ShowCost", "wait 1.1", "tap RewardBoxWindow(Clone) GetReward");
    }

    [Fact]
    public void MergedBallIsShotAtABlockUntilItBreaksThenLeavesWithItsReward()
    {
        using (Game g = new Game().LogIn())
        {
            // Buying and dragging Box0/0 onto Box1 merges into one level-2 ball, which BallList
            // then holds.
            g.Run("tap BtnBuy BuyItemBall", "wait 0.5", "drag Box0/0 Box1", "wait 3");
            Assert.Equal(new[] { 2 }, BraleTecBallData.BallList);
            g.Restart();
            // After the restart the field holds MaxEneny blocks.
            Assert.Equal(BraleTecBasicData.MaxEneny, Blocks(g).Length);
            Vector3 arrow = NewShootBoxMgr.ins.Arrow.up;
            // 顺着此刻箭头的方向, 力度 4 的平方
            Assert.True((Shoot(g).velocity - (Vector2)(arrow * 16)).magnitude < 0.001f);

            // The block name from the label line plus "/0" gives the child that carries the Enemy
            // component.
            string block = "MapMgr/" + Blocks(g)[0].Split('/')[1] + "/0";
            Enemy enemy = Game.Find(block).GetComponent<Enemy>();
            while (enemy.Score > 0)
            {
                int before = enemy.Score;
                g.Run("hit AllBallParent/0 " + block);
                // Each hit from the level-2 ball lowers the score by exactly 2, e.g. 6, 4, 2, 0.
                Assert.Equal(before - 2, enemy.Score);
            }
            Assert.True(BraleTecBasicData.NowScore > 0);
            Assert.True(BraleTecBasicData.GetBallReward(2) > 0);
            // The broken block leaves the label list at once; the object itself is gone only after
            // the 1.1-second wait, when a new block brings the count back to MaxEneny.
            Assert.Equal(BraleTecBasicData.MaxEneny - 1, Blocks(g).Length);
            g.Run("wait 1.1");
            // Unity's bool conversion is false for a destroyed object, so this checks that the
            // Enemy was destroyed.
            Assert.False(enemy);
            Assert.Equal(BraleTecBasicData.MaxEneny, Blocks(g).Length);
            Assert.Equal(1, BraleTecMissonData.MissonList.Find(m => m.name == "消除方块").nowTime);

            // Hitting Finish ends the run: the news names the level and NowScore, and the ball
            // leaves the field and BallList.
            g.Run("hit AllBallParent/0 Finish");
            Assert.Contains("2级球球获得" + BraleTecBasicData.NowScore + "红包币", g.Look("CanvasNewsMgr"));
            Assert.Null(Game.Find("AllBallParent/0"));
            Assert.Empty(BraleTecBallData.BallList);
            g.Run("wait 5");
            // With no balls left, BallMgr shows the merge hint within 5 seconds.
            Assert.Contains("快去合成球球吧", g.Look("BallMgr"));
        }
    }

    [Fact]
    public void ShotFollowsTheSwingingArrowAndOnlyAShotBallScoresInZonesAndBlocks()
    {
        using (Game g = Field(3, 3, 3, 3))
        {
            // 没发射的球碰到金币区不算
            g.Run("hit AllBallParent/0 RedBox_Mini");
            // HP stays at 20 and all four balls are still in BallList.
            Assert.Equal(20, BraleTecBasicData.PlayerHP);
            Assert.Equal(4, BraleTecBallData.BallList.Count);

            Vector2 first = Shoot(g).velocity;
            // 又一个球进场, 已发射的球还是弹的
            BallMgr.ins.AddBall(1, "", Vector3.zero);
            // The shot ball keeps bounciness 0.8 after another ball is added.
            Assert.Equal(0.8f, Game.Find("AllBallParent/0").GetComponent<Collider2D>().sharedMaterial.bounciness);
            g.Run("hit AllBallParent/0 RedBox_Mini", "wait 0.1");
            // The mini zone adds 1 HP (20 to 21), the shot ball leaves BallList (4 to 3) and one
            // icon flies.
            Assert.Equal(21, BraleTecBasicData.PlayerHP);
            Assert.Contains("RedBox_Mini/RedBoxNews(Clone)/lbNews: +1", g.Look("RedBox_Mini"));
            Assert.Equal(1, Flying());
            Assert.Equal(3, BraleTecBallData.BallList.Count);

            // Waiting 3 seconds lets the arrow swing, so the second shot must leave in a different
            // direction.
            g.Run("wait 3");
            Vector2 second = Shoot(g).velocity;
            Assert.NotEqual(first, second);
            // Dividing by 16 gives the arrow's up component; the range keeps the shot mostly
            // upward.
            Assert.InRange(second.y / 16, 0.79f, 1);
            g.Run("hit AllBallParent/0 RedBox_Big", "wait 0.1");
            // The big zone adds 2 (21 to 23); icons from both hits are in flight together and all
            // land within 1.5 seconds, after which the zone's label is empty.
            Assert.Equal(23, BraleTecBasicData.PlayerHP);
            Assert.Contains("lbNews: +2", g.Look("RedBox_Big"));
            Assert.Equal(2, Flying());
            g.Run("wait 1.5");
            Assert.Equal(0, Flying());
            Assert.Equal("", g.Look("RedBox_Big"));

            Shoot(g);
            g.Run("hit AllBallParent/0 RedBox_Middle");
            // The middle zone adds 1, 23 to 24.
            Assert.Equal(24, BraleTecBasicData.PlayerHP);

            // 3 级的球: 方块剩的比 3 少时打到 0
            Shoot(g);
            // Picks a block whose number is not a multiple of 3, so the last hit overshoots; e.g.
            // 7 goes to 4, then 1, then 0.
            string block = "MapMgr/" + Blocks(g).First(l => int.Parse(l.Split(": ")[1]) % 3 != 0).Split('/')[1] + "/0";
            Enemy enemy = Game.Find(block).GetComponent<Enemy>();
            List<int> scores = new List<int> { enemy.Score };
            while (enemy.Score > 0)
            {
                g.Run("hit AllBallParent/0 " + block);
                scores.Add(enemy.Score);
            }
            // Each score must equal max(0, previous − 3), so the final hit stops at 0 rather than
            // going negative.
            Assert.Equal(scores.Take(scores.Count - 1).Select(s => Math.Max(0, s - 3)), scores.Skip(1));
            // Hitting Null also ends the run with the level-3 reward news and an empty BallList.
            g.Run("hit AllBallParent/0 Null");
            Assert.Contains("3级球球获得", g.Look("CanvasNewsMgr"));
            Assert.Empty(BraleTecBallData.BallList);
        }
    }

    [Fact]
    public void RedBoxRewardIsPaidShownAndFliesToTheCashOutIcon()
    {
        using (Game g = Field(2))
        {
            Shoot(g);
            g.Run("hit AllBallParent/0 RedBox_Reward");
            // RedBox_Reward opens the cost window with a direct-claim button and the 红包币 unit.
            string cost = g.Look("UIMgr");
            Assert.Contains("BasicImg: 直接领取", cost);
            Assert.Contains("lbReward: 红包币", cost);
            // The first dumped line carries the offered amount after ": "; n is the balance
            // expected after paying it.
            int n = BraleTecBasicData.NowScore + int.Parse(cost.Split('\n')[0].Split(": ")[1]);
            g.Run("tap GetCostWindow(Clone) ShowCost");
            string box = g.Look("UIMgr");
            Assert.Contains("获得<color=#FDED0E><size=65>" + n + "</size></color>红包币", box);
            // The balance is shown at 10000 coins per yuan with two decimals, e.g. n = 12345 gives
            // "1.23".
            Assert.Contains("领取后余额≈<color=#FDED0E>" + (n / 10000f).ToString("0.00") + "元", box);
            // The coins and a wallet record for n are written at ShowCost, before GetReward is
            // tapped.
            Assert.Equal(n, BraleTecBasicData.NowScore);
            Assert.Equal(("红包奖励", (float)n), (Record().type, Record().cashNum));

            // GetReward closes all UI and sends 10 icons, which land within a second.
            g.Run("tap RewardBoxWindow(Clone) GetReward", "wait 0.3");
            Assert.Equal("", g.Look("UIMgr"));
            Assert.Equal(10, Flying());
            g.Run("wait 1");
            Assert.Equal(0, Flying());
        }
    }

    [Fact]
    public void RedBoxGivesSmallRewardsThenAVideoOneAndKeepsCountingOverRestart()
    {
        // Six balls cover four rewards plus the extra shot in the first round.
        using (Game g = Field(2, 2, 2, 2, 2, 2))
        {
            for (int i = 0; i < 4; i++)
            {
                Shoot(g);
                g.Run("hit AllBallParent/0 RedBox_Reward");
                // Rewards one to three are claimed directly; the fourth needs a video.
                Assert.Contains(i < 3 ? "BasicImg: 直接领取" : "adImg: 看视频领取", g.Look("UIMgr"));
                // 开着窗口时红包区不给奖励
                if (i == 0)
                {
                    int score = BraleTecBasicData.NowScore;
                    Shoot(g);
                    g.Run("hit AllBallParent/0 RedBox_Reward");
                    // The extra ball is still used up (6 down to 4 after two shots), yet NowScore
                    // does not change.
                    Assert.Equal(4, BraleTecBallData.BallList.Count);
                    Assert.Equal(score, BraleTecBasicData.NowScore);
                }
                Claim(g);
            }
            // Only the fourth reward logged a video.
            Assert.Equal(1, Ads("激励视频: 大掉落红包"));
            g.Restart();
            Shoot(g);
            g.Run("hit AllBallParent/0 RedBox_Reward");
            // After the restart the next zone reward is claimed directly again.
            Assert.Contains("BasicImg: 直接领取", g.Look("UIMgr"));
        }
    }

    /// <summary>
    /// Rows feed the Theory; the two qiPang rows differ only in the video flag, which the test sets
    /// through GetQiPanType.
    /// </summary>
    public static IEnumerable<object[]> Costs()
    {
        // 类型, 看视频, 金币 (否则红包币), 钱包记录
        yield return new object[] { CostType.lihongBao, true, false, "领红包" };
        yield return new object[] { CostType.heCheng, true, false, "合成红包" };
        yield return new object[] { CostType.misson, true, false, "任务" };
        yield return new object[] { CostType.blockhongBao, true, false, "方块红包" };
        yield return new object[] { CostType.rewardZone_Min, false, false, "红包奖励" };
        yield return new object[] { CostType.rewardZone_Big, true, false, "红包奖励" };
        yield return new object[] { CostType.bigGoldZone, true, true, null };
        yield return new object[] { CostType.middleGoldZone, false, true, null };
        yield return new object[] { CostType.miniGoldZone, false, true, null };
        yield return new object[] { CostType.LevelUp, false, true, null };
        yield return new object[] { CostType.TurnTable_Gold, false, true, null };
        yield return new object[] { CostType.TurnTable_Coin, false, false, null };
        yield return new object[] { CostType.signin, true, false, "每日签到" };
        yield return new object[] { CostType.qiPang, true, false, "棋盘红包" };
        yield return new object[] { CostType.qiPang, false, false, "棋盘红包" };
    }

    [Theory]
    [MemberData(nameof(Costs))]
    public void EachCostTypePaysGoldOrCoinsWithOrWithoutAVideo(CostType type, bool ad, bool gold, string record)
    {
        using (Game g = Field())
        {
            // GetQiPanType is set before the window opens; the qiPang rows rely on it to choose
            // video or direct claim.
            BraleTecGetCostData.GetQiPanType = ad ? 1 : 0;
            int coins = BraleTecBasicData.NowScore, golds = BraleTecBasicData.PlayerGold, records = braleTecWalletData.myWalleData().Count;
            // The window arguments are amount 100, the type, and "转盘" for misson or 11 for every
            // other type.
            UIMgr.ins.ShowUI(GameUIType.GetCost, new object[] { 100, type, type == CostType.misson ? "转盘" : (object)11 });
            string unit = gold ? "金币" : "红包币";
            Assert.Contains("lbReward: " + unit, g.Look("UIMgr"));
            Assert.Contains(ad ? "adImg: 看视频领取" : "BasicImg: 直接领取", g.Look("UIMgr"));
            g.Run("tap GetCostWindow(Clone) ShowCost");
            // With a video, RewardBoxWindow is still absent right after ShowCost and appears only
            // after the wait.
            Assert.Equal(ad, Game.Find("RewardBoxWindow(Clone)") == null);
            g.Run("wait 1.1");
            Assert.Equal(ad ? 1 : 0, log.Count(s => s.Contains("激励视频")));
            Assert.Contains("<size=65>100</size></color>" + unit, g.Look("RewardBoxWindow(Clone)"));
            // The 100 goes either to NowScore or to PlayerGold; the other is unchanged.
            Assert.Equal((gold ? 0 : 100, gold ? 100 : 0), (BraleTecBasicData.NowScore - coins, BraleTecBasicData.PlayerGold - golds));
            // A record type is expected only if the wallet list grew; null rows expect no new
            // record.
            Assert.Equal(record, braleTecWalletData.myWalleData().Count > records ? Record().type : null);
            g.Run("tap RewardBoxWindow(Clone) GetReward", "wait 0.3");
            // Only coin rewards send 10 flying icons; gold sends none.
            Assert.Equal(gold ? 0 : 10, Flying());
            Assert.Null(Game.Find("GetCostWindow(Clone)"));
        }
    }

    [Fact]
    public void InterstitialComesEveryFourthRewardWithInterstitialTimesThree()
    {
        using (Game g = Field())
        {
            for (int i = 1; i <= 8; i++)
            {
                UIMgr.ins.ShowUI(GameUIType.GetCost, new object[] { 100, CostType.TurnTable_Coin });
                Claim(g);
                // Integer division: claims 1 to 3 give 0 interstitials, 4 to 7 give 1, and 8 gives
                // 2.
                Assert.Equal(i / 4, Ads("插屏广告: 获奖界面"));
            }
        }
    }

    [Fact]
    public void ClosingAVideoRewardPaysOnlyWhenTheFullScreenAdComes()
    {
        using (Game g = Field())
        {
            // new_close_red_fullscreen 为 7: 前七次关掉什么也不给
            for (int i = 0; i < 7; i++)
            {
                g.Run("tap CanvasBottomBox OpenWallet", "wait 3");
                Assert.Contains("btnClose: 关闭", g.Look("UIMgr"));
                // btnHide closes the offer without paying.
                g.Run("tap GetCostWindow(Clone) btnHide", "wait 1.1");
                Assert.Equal("", g.Look("UIMgr"));
            }
            // After seven closes the daily count is still 10 and NowScore is still 0.
            Assert.Equal((10, 0), (BraleTecGetCostData.HongbaoNum, BraleTecBasicData.NowScore));
            Assert.Equal(0, Ads("全屏视频: 领红包"));

            // The eighth close plays the full-screen video, pays the red envelope and uses one of
            // the day's ten.
            g.Run("tap CanvasBottomBox OpenWallet", "tap GetCostWindow(Clone) btnHide", "wait 1.1");
            Assert.Equal(1, Ads("全屏视频: 领红包"));
            Assert.Contains("红包币", g.Look("RewardBoxWindow(Clone)"));
            // HongbaoNum drops from 10 to 9, and Max_close_red_fullscreen is then 19.
            Assert.Equal((9, 19), (BraleTecGetCostData.HongbaoNum, BraleTecGetCostData.Max_close_red_fullscreen));
            Assert.Equal("领红包", Record().type);
            g.Run("tap RewardBoxWindow(Clone) GetReward", "tap CanvasBottomBox OpenWallet");
            // Opening the wallet again right after claiming shows the 300-second wait.
            Assert.Equal("300秒之后可领取", News(g));
        }
    }

    /// <summary>
    /// Takes the text after the last ": " in the news dump, trimmed.
    /// </summary>
    static string News(Game g) { return g.Look("CanvasNewsMgr").Split(": ").Last().Trim(); }

    static int Seconds(Game g) { return int.Parse(News(g).Replace("秒之后可领取", "")); }

    [Fact]
    public void RedEnvelopeEveryFiveMinutesTenADay()
    {
        using (Game g = Field())
        {
            // The wallet red point shows while an envelope can be claimed and goes once it is
            // taken.
            Assert.Contains("RedPointNum_Wallet", g.Look("CanvasBottomBox"));
            g.Run("tap CanvasBottomBox OpenWallet");
            Assert.Contains("adImg: 看视频领取", g.Look("UIMgr"));
            Claim(g);
            Assert.Equal(9, BraleTecGetCostData.HongbaoNum);
            // NowScore starts at 0, so the record amount equals the whole balance.
            Assert.Equal(("领红包", (float)BraleTecBasicData.NowScore), (Record().type, Record().cashNum));
            Assert.Equal(1, BraleTecMissonData.MissonList.Find(m => m.name == "领红包").nowTime);
            Assert.DoesNotContain("RedPointNum_Wallet", g.Look("CanvasBottomBox"));

            g.Run("tap CanvasBottomBox OpenWallet");
            Assert.Equal("300秒之后可领取", News(g));
            // 退出再进, 还要等
            g.Restart();
            g.Run("tap CanvasBottomBox OpenWallet");
            // The restart and its waits use a few seconds, leaving 297 to 299.
            Assert.InRange(Seconds(g), 297, 299);
            g.Run("wait 300", "tap CanvasBottomBox OpenWallet");
            Assert.NotNull(Game.Find("GetCostWindow(Clone)"));

            // 当天最后一个
            BraleTecGetCostData.HongbaoNum = 1;
            Claim(g);
            g.Run("tap CanvasBottomBox OpenWallet");
            Assert.Equal("请明日再来!", News(g));
            Assert.Null(Game.Find("GetCostWindow(Clone)"));

            // 新的一天又有十个, 仍隔五分钟
            Game.Yesterday();
            g.Restart();
            g.Run("tap CanvasBottomBox OpenWallet");
            Assert.Equal(10, BraleTecGetCostData.HongbaoNum);
            // The count is back to 10 on the new day, but the five-minute wait still runs across
            // the restart.
            Assert.InRange(Seconds(g), 297, 299);
        }
    }
}
