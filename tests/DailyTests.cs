// 每日: 任务, 大转盘, 签到
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks missions, the prize wheel and sign-in by driving a logged-in Game and reading the screen,
/// the save-backed data classes and the wallet. Reopen restarts the process, optionally after
/// moving the saved day back one so the restart begins a new day; this is how daily resets and day
/// counting are tested. Cash rewards run through GetCostWindow, where ShowCost and a waited video
/// pay NowScore and write a wallet record read by LastRecord, while HP rewards show AddLifeWindow.
/// Spin checks whichever prize the wheel lands on, so tests using it hold for any slot.
/// </summary>
public class DailyTests
{
    /// <summary>
    /// Save key of the sign-in record, which Game.Edit changes directly to jump ahead in the seven
    /// days.
    /// </summary>
    const string Signin = "braleTec_SynthesisBall_Signin_Data";

    // 退出, 重开进程进入; day 为真时存档的日子改成昨天, 进入即是新的一天
    static void Reopen(Game g, bool day = false)
    {
        if (day) Game.Yesterday();
        g.Restart();
    }

    /// <summary>
    /// Index 0 is the newest record, which every reward check here relies on.
    /// </summary>
    static walletData LastRecord() { return braleTecWalletData.myWalleData()[0]; }

    static MissonData Misson(string name) { return BraleTecMissonData.MissonList.Find(m => m.name == name); }

    static turnTableWindow Wheel() { return Game.Find("turnTableWindow(Clone)").GetComponent<turnTableWindow>(); }

    // 转一次, 等它停下: 指针所指那格 (每格 45 度) 的奖励已发, 红包经 GetCost 领取
    static void Spin(Game g)
    {
        int hp = BraleTecBasicData.PlayerHP, score = BraleTecBasicData.NowScore;
        g.Run("tap turnTableWindow(Clone) startTurn", "wait 8");
        // The wheel stops two full turns (720 degrees) past its start plus the slot offset, given
        // as a negative angle: EndAngle -855 gives 855 - 720 = 135, and 135 / 45 = slot 3.
        turnTableData prize = BraleTecTurnTableData.TurnTableList[(int)(-Wheel().EndAngle - 720) / 45];
        // HP prizes are paid at once; cash prizes are already in the wallet as 转盘奖励红包 before
        // ShowCost and reach NowScore only after ShowCost and GetReward.
        if (prize.name == "体力")
        {
            Assert.Equal(hp + prize.num, BraleTecBasicData.PlayerHP);
            Assert.Contains("AddLifeWindow(Clone)/lbTips: +" + prize.num, g.Look("UIMgr"));
            g.Run("tap AddLifeWindow(Clone) Hide");
        }
        else
        {
            Assert.Contains("GetCostWindow(Clone)/lbCashNum: " + prize.num, g.Look("UIMgr"));
            Assert.Equal(("转盘奖励红包", (float)prize.num), (LastRecord().type, LastRecord().cashNum));
            g.Run("tap GetCostWindow(Clone) ShowCost", "tap RewardBoxWindow(Clone) GetReward");
            Assert.Equal(score + prize.num, BraleTecBasicData.NowScore);
        }
    }

    [Fact]
    public void FinishedMissionIsClaimedThroughGetCost()
    {
        using (var g = new Game().LogIn())
        {
            // Three counts finish 领红包, putting one unclaimed mission on the red point; its row 4
            // reads 3/3 with a claim button while unfinished row 0 is locked.
            for (int i = 0; i < 3; i++) BraleTecMissonData.AddMissonNum("领红包");
            Assert.Contains("RedPointNum_Misson: 1", g.Look("CanvasBottomBox"));
            g.Run("tap CanvasBottomBox OpenMission");
            string row = g.Look("missonWindow(Clone)/Contect/4");
            Assert.Contains("lbMissonTitle: 领红包", row);
            Assert.Contains("(3/3)", row);
            Assert.Contains("btnPass: 领取", row);
            Assert.Contains("btnLock: 未完成", g.Look("missonWindow(Clone)/Contect/0"));

            // Claiming closes the mission window and opens a 2000 video offer; after ShowCost and
            // 1.5 s the score and wallet get 2000, the red point clears and the row reads done.
            g.Run("tap missonWindow(Clone)/Contect/4 PassMisson");
            string screen = g.Look("UIMgr");
            Assert.DoesNotContain("missonWindow", screen);
            Assert.Contains("GetCostWindow(Clone)/lbCashNum: 2000", screen);
            Assert.Contains("GetCostWindow(Clone)/adImg: 看视频领取", screen);
            g.Run("tap GetCostWindow(Clone) ShowCost", "wait 1.5");
            Assert.Equal(2000, BraleTecBasicData.NowScore);
            Assert.Equal(("任务", 2000f), (LastRecord().type, LastRecord().cashNum));
            Assert.DoesNotContain("RedPointNum_Misson", g.Look("CanvasBottomBox"));
            g.Run("tap RewardBoxWindow(Clone) GetReward", "tap CanvasBottomBox OpenMission");
            Assert.Contains("btnComplete: 已完成", g.Look("missonWindow(Clone)/Contect/4"));
        }
    }

    [Fact]
    public void MissionProgressCapsCountsUnclaimedAndResetsOnNewDay()
    {
        using (var g = new Game().LogIn())
        {
            // 未完成的任务点领取什么也不发
            g.Run("tap CanvasBottomBox OpenMission", "tap missonWindow(Clone)/Contect/3 PassMisson");
            Assert.DoesNotContain("GetCostWindow", g.Look("UIMgr"));
            Assert.Contains("missonWindow", g.Look("UIMgr"));
            // GotoComplete on an unfinished row closes the mission window.
            g.Run("tap missonWindow(Clone)/Contect/3 GotoComplete");
            Assert.DoesNotContain("missonWindow", g.Look("UIMgr"));

            // Five 转盘 counts stop at 3; one 视频补充球 count does not finish it, three do, making two
            // unclaimed missions.
            for (int i = 0; i < 5; i++) BraleTecMissonData.AddMissonNum("转盘");
            BraleTecMissonData.AddMissonNum("视频补充球");
            Assert.Equal(3, Misson("转盘").nowTime);
            Assert.Contains("RedPointNum_Misson: 1", g.Look("CanvasBottomBox"));
            for (int i = 0; i < 2; i++) BraleTecMissonData.AddMissonNum("视频补充球");
            Assert.Contains("RedPointNum_Misson: 2", g.Look("CanvasBottomBox"));
            // The claim mark on 转盘 is saved: after Reopen it reads nowTime 3, pass 1, leaving one
            // finished but unclaimed mission in row 2.
            BraleTecMissonData.missonComplete("转盘");

            Reopen(g);
            Assert.Equal((3, 1), (Misson("转盘").nowTime, Misson("转盘").pass));
            Assert.Equal(1, BraleTecMissonData.haveComplete());
            g.Run("tap CanvasBottomBox OpenMission");
            Assert.Contains("btnComplete: 已完成", g.Look("missonWindow(Clone)/Contect/3"));
            Assert.Contains("btnPass: 领取", g.Look("missonWindow(Clone)/Contect/2"));

            // A new day resets every mission's progress and claim to 0 and clears the red point.
            Reopen(g, true);
            Assert.All(BraleTecMissonData.MissonList, m => Assert.Equal((0, 0), (m.nowTime, m.pass)));
            Assert.DoesNotContain("RedPointNum_Misson", g.Look("CanvasBottomBox"));
        }
    }

    [Fact]
    public void WheelSpinStopsOnWeightedPrizeAndPaysIt()
    {
        using (var g = new Game().LogIn())
        {
            g.Run("tap CanvasBottomBox OpenTurnTableWindow");
            // A fresh day shows 10 spins, the first free; one spin shows 9 and adds one to the 转盘
            // mission.
            Assert.Contains("turnTableWindow(Clone)/lbTimes: 10", g.Look("UIMgr"));
            Assert.Contains("FreeTips: 免费", g.Look("UIMgr"));
            Spin(g);
            Assert.Contains("turnTableWindow(Clone)/lbTimes: 9", g.Look("UIMgr"));
            Assert.Equal(1, Misson("转盘").nowTime);
            g.Run("tap turnTableWindow(Clone) IsHideWindow");
            Assert.DoesNotContain("turnTableWindow", g.Look("UIMgr"));
        }
    }

    [Fact]
    public void WheelGivesFreeThenAdSpinsThenComeBackTomorrow()
    {
        using (var g = new Game().LogIn())
        {
            // 当天的视频次数只剩 2 次
            BraleTecTurnTableData.TurnTable_ADCoin = 2;
            g.Run("tap CanvasBottomBox OpenTurnTableWindow");
            // Three free spins use up TurnTable_FreeCoin while the two ad spins remain, so the
            // button turns to the video offer.
            for (int i = 0; i < 3; i++) Spin(g);
            Assert.Equal((0, 2), (BraleTecTurnTableData.TurnTable_FreeCoin, BraleTecTurnTableData.TurnTable_ADCoin));
            Assert.Contains("ADTips: 看视频", g.Look("turnTableWindow(Clone)"));
            // 视频看完才转, 才扣次数
            g.Run("tap turnTableWindow(Clone) startTurn", "wait 0.5");
            // Half a second in the video is still playing: the count is still 2 and the wheel has
            // not started.
            Assert.Equal((2, turnTableWindow.State.None), (BraleTecTurnTableData.TurnTable_ADCoin, Wheel().CurState));
            // 转着时关不掉
            g.Run("wait 1", "tap turnTableWindow(Clone) IsHideWindow");
            // By 1.5 s the video has ended, one ad spin is spent and the wheel turns, so the close
            // tap did nothing.
            Assert.Equal(1, BraleTecTurnTableData.TurnTable_ADCoin);
            Assert.Contains("turnTableWindow(Clone)/lbTimes: 1", g.Look("UIMgr"));
            g.Run("wait 7", "tap GetCostWindow(Clone) ShowCost", "tap AddLifeWindow(Clone) Hide");
            // Spin's 8 s wait covers the last ad spin's video as well as its turn.
            Spin(g);
            g.Run("tap turnTableWindow(Clone) startTurn");
            // With no spins left a start tap only shows the come-back-tomorrow message, the wheel
            // stays idle and its red point is gone.
            Assert.Contains("请明日再来!", g.Look("CanvasNewsMgr"));
            Assert.Equal(turnTableWindow.State.None, Wheel().CurState);
            Assert.DoesNotContain("RedPoint_TurnTable", g.Look("CanvasBottomBox"));

            // The same day keeps both counts at 0; a new day resets them to 3 free and 7 ad spins,
            // the 10 shown on opening.
            Reopen(g);
            Assert.Equal((0, 0), (BraleTecTurnTableData.TurnTable_FreeCoin, BraleTecTurnTableData.TurnTable_ADCoin));
            Reopen(g, true);
            Assert.Equal((3, 7), (BraleTecTurnTableData.TurnTable_FreeCoin, BraleTecTurnTableData.TurnTable_ADCoin));
        }
    }

    // 停在哪格按 Json/tuanTable 的权重抽 (播放器的随机数有种子)
    [Fact]
    public void WheelPrizeFollowsTableWeights()
    {
        using (var g = new Game().LogIn())
        {
            g.Run("tap CanvasBottomBox OpenTurnTableWindow");
            List<turnTableData> table = BraleTecTurnTableData.TurnTableList;
            int n = 4000;
            int[] hits = new int[table.Count];
            for (int i = 0; i < n; i++)
            {
                // The draw is triggered by message with no tap and no wait, so all 4000 draws run
                // without spinning the wheel out.
                Wheel().SendMessage("OnRandomClick");
                hits[(int)(-Wheel().EndAngle - 720) / 45]++;
            }
            float all = table.Sum(t => t.weight);
            // A share's standard error is at most sqrt(0.25 / 4000) ≈ 0.008, so ±0.025 is about
            // three of them; a slot with a quarter of the weight must land on 22.5% to 27.5% of
            // draws.
            for (int i = 0; i < table.Count; i++) Assert.InRange(hits[i] / (float)n, table[i].weight / all - 0.025f, table[i].weight / all + 0.025f);
        }
    }

    [Fact]
    public void SignInPaysTodaysRewardThroughGetCost()
    {
        using (var g = new Game().LogIn())
        {
            // A new player sees the sign-in red point, day 1 marked today and day 7 listed at
            // 5000.
            Assert.Contains("RedPoint_Sign", g.Look("CanvasBottomBox"));
            g.Run("tap CanvasBottomBox OpenIllustratedWindow");
            Assert.Contains("day1/chooseBG: 今日", g.Look("UIMgr"));
            Assert.Contains("day7/lbReward: 5000", g.Look("UIMgr"));
            // Signing closes the window and offers 1000; after ShowCost and 1.5 s the score and a
            // 每日签到 record get 1000 and the red point clears.
            g.Run("tap SigninWindow(Clone) btnSignin");
            string screen = g.Look("UIMgr");
            Assert.DoesNotContain("SigninWindow", screen);
            Assert.Contains("GetCostWindow(Clone)/lbCashNum: 1000", screen);
            g.Run("tap GetCostWindow(Clone) ShowCost", "wait 1.5");
            Assert.Equal(1000, BraleTecBasicData.NowScore);
            Assert.Equal(("每日签到", 1000f), (LastRecord().type, LastRecord().cashNum));
            Assert.DoesNotContain("RedPoint_Sign", g.Look("CanvasBottomBox"));

            // Signing again the same day shows day 1 claimed and only a message, with no second
            // offer.
            g.Run("tap RewardBoxWindow(Clone) GetReward", "tap CanvasBottomBox OpenIllustratedWindow", "tap SigninWindow(Clone) btnSignin");
            Assert.Contains("day1/lockBG: 已领取", g.Look("UIMgr"));
            Assert.Contains("今日已签到", g.Look("CanvasNewsMgr"));
            Assert.DoesNotContain("GetCostWindow", g.Look("UIMgr"));
        }
    }

    [Fact]
    public void SignInAdvancesOnlyAfterSignedDayAndEndsAfterSeventh()
    {
        using (var g = new Game().LogIn())
        {
            // 没签的一天过去, 仍是第 1 天
            Reopen(g, true);
            Assert.Equal(1, BraleTecSigninData.SigninToday);
            // Signing day 1 and moving on a day advances to day 2, whose 1500 offer is left
            // unclaimed here.
            g.Run("tap CanvasBottomBox OpenIllustratedWindow", "tap SigninWindow(Clone) btnSignin", "tap GetCostWindow(Clone) ShowCost", "wait 1.5");
            Reopen(g, true);
            Assert.Equal(2, BraleTecSigninData.SigninToday);
            Assert.Contains("RedPoint_Sign", g.Look("CanvasBottomBox"));
            g.Run("tap CanvasBottomBox OpenIllustratedWindow");
            string screen = g.Look("UIMgr");
            Assert.Contains("day1/lockBG: 已领取", screen);
            Assert.Contains("day2/chooseBG: 今日", screen);
            g.Run("tap SigninWindow(Clone) btnSignin");
            Assert.Contains("GetCostWindow(Clone)/lbCashNum: 1500", g.Look("UIMgr"));

            // 第 7 天签过, 次日起没有奖励了
            Game.Edit(Signin, "siginDay", 7);
            Reopen(g);
            g.Run("tap CanvasBottomBox OpenIllustratedWindow", "tap SigninWindow(Clone) btnSignin", "tap GetCostWindow(Clone) ShowCost", "wait 1.5");
            // 6000 is day 1's 1000 plus day 7's 5000; day 2's 1500 was never claimed.
            Assert.Equal(6000, BraleTecBasicData.NowScore);
            // The day after day 7 no red point shows and signing only says all rewards are taken.
            Reopen(g, true);
            Assert.DoesNotContain("RedPoint_Sign", g.Look("CanvasBottomBox"));
            g.Run("tap CanvasBottomBox OpenIllustratedWindow", "tap SigninWindow(Clone) btnSignin");
            Assert.Contains("已经获得所有签到奖励", g.Look("CanvasNewsMgr"));
            Assert.DoesNotContain("GetCostWindow", g.Look("UIMgr"));
        }
    }
}
