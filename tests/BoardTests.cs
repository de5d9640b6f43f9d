// 合成区: 购买, 拖动合成, 自动与快速合成, 棋盘红包, 升级窗口, 等级+1
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the merge board through scripted taps, drags, clicks and waits on a Game, then checks
/// pieces on screen, the saved board and counters in BraleTecBasicData, BraleTecGetCostData and
/// BraleTecBallData. Each test seeds the save through Board before logging in, so the twelve saved
/// slots, not the scene, set the starting layout. At reads a slot from the scene and Saved reads it
/// from the save; several tests compare both or call Restart to show a state survives reopening.
/// Waits give animations, videos and timers simulated seconds to finish before a check.
/// </summary>
public class BoardTests
{
    // 存档里摆好棋盘 (其余格子空) 再登录
    static Game Board(params int[] levels)
    {
        var g = new Game();
        // Pads the levels with zeros to twelve slots: Board(1, 0, 1) saves 1, 0, 1 and nine zeros
        // with HighestLevel 1. More than twelve levels make Enumerable.Repeat throw on a negative
        // count, and no levels make Max throw.
        BraleTecBasicData.SynthesisBox = levels.Concat(Enumerable.Repeat(0, 12 - levels.Length)).ToList();
        BraleTecBasicData.HighestLevel = levels.Max();
        return g.LogIn();
    }

    // 格子里的等级, 空格为 0
    static int At(int box)
    {
        GameObject item = Game.Find("Box" + box + "/0");
        // A missing first child means an empty slot; a cash piece reads as a negative level here,
        // which the cash-piece test relies on.
        return item == null ? 0 : item.GetComponent<BasicItem>().level;
    }

    /// <summary>
    /// ToArray copies, so a value taken before a step keeps its numbers.
    /// </summary>
    static int[] Saved() { return BraleTecBasicData.SynthesisBox.ToArray(); }

    [Fact]
    public void BuyFillsFirstEmptySlotForOneHpAndHpRefills()
    {
        using (var g = Board(1, 0, 1))
        {
            // Two buys at one HP each fill the free slots in order, 1 then 3, and take HP from 20
            // to 18.
            g.Run("tap BtnBuy BuyItemBall", "tap BtnBuy BuyItemBall", "wait 0.5");
            Assert.Equal(new[] { 1, 1, 1, 1, 0 }, Saved().Take(5));
            Assert.Contains("BtnBuy/LbPlayerHP: 18/20", g.Look("BtnBuy"));
            // Thirty simulated seconds refill one HP, 18 to 19; Restart then shows slot 3's ball
            // was saved.
            g.Run("wait 30");
            Assert.Equal(19, BraleTecBasicData.PlayerHP);
            g.Restart();
            Assert.Equal(1, At(3));
        }
    }

    [Fact]
    public void BuyRefusedOnFullBoardAndAtZeroHpWatchesVideoWhileCountLasts()
    {
        using (var g = Board(Enumerable.Repeat(1, 12).ToArray()))
        {
            g.Run("tap BtnBuy BuyItemBall");
            Assert.Contains("commonTipsWindow(Clone)/lbTips: 空位不足", g.Look("UIMgr"));
            Assert.Equal(20, BraleTecBasicData.PlayerHP);

            // At 0 HP with one video left the buy button becomes a video offer; the video gives
            // +20 HP and spends the count, and at count 0 only a message shows.
            BraleTecBasicData.PlayerHP = 0;
            BraleTecGetCostData.ADDHP_VideoTime = 1;
            g.Run("wait 0.1");
            Assert.Contains("BtnBuy/AdButton: 看视频", g.Look("BtnBuy"));
            g.Run("tap BtnBuy BuyItemBall", "wait 1.5");
            Assert.Equal(20, BraleTecBasicData.PlayerHP);
            Assert.Contains("AddLifeWindow(Clone)/lbTips: +20", g.Look("UIMgr"));
            Assert.Equal(0, BraleTecGetCostData.ADDHP_VideoTime);

            BraleTecBasicData.PlayerHP = 0;
            g.Run("tap BtnBuy BuyItemBall", "wait 1");
            Assert.Contains("今日次数已经用完", g.Look("CanvasNewsMgr"));
            Assert.Equal(0, BraleTecBasicData.PlayerHP);
        }
    }

    [Fact]
    public void DragTwoEqualBallsMergesIntoTargetAndJoinsPinballField()
    {
        using (var g = Board(1, 1))
        {
            // 1 + 1 lands in the target slot 0 as level 2, empties slot 1, raises HighestLevel,
            // adds 2 to BallList and one ball to waitBall; level 2 opens no level-up window.
            g.Run("drag Box1/0 Box0", "wait 1");
            Assert.Equal(2, At(0));
            Assert.Equal(0, At(1));
            Assert.Equal(2, BraleTecBasicData.HighestLevel);
            Assert.Equal(new List<int> { 2 }, BraleTecBallData.BallList);
            Assert.Single(BallMgr.ins.waitBall);
            Assert.DoesNotContain("LevelUpWindow", g.Look("UIMgr"));
            Assert.Equal(new[] { 2, 0 }, Saved().Take(2));
            g.Restart();
            Assert.Equal(2, At(0));
            Assert.Single(BallMgr.ins.waitBall);
        }
    }

    [Fact]
    public void UnequalEmptyAndLockedTargetsSendBallBack()
    {
        using (var g = Board(1, 2, 1, 1, 2))
        {
            // A drop onto a different level (1 onto 2) or onto an empty slot (5) leaves all six
            // slots as they were.
            g.Run("drag Box0/0 Box1", "drag Box0/0 Box5", "wait 0.5");
            Assert.Equal(new[] { 1, 2, 1, 1, 2, 0 }, new[] { At(0), At(1), At(2), At(3), At(4), At(5) });
            // 合成后目标格锁到隐藏动画播完
            g.Run("drag Box3/0 Box2", "wait 1", "drag Box4/0 Box2", "wait 0.5");
            Assert.Equal(2, At(2));
            Assert.Equal(2, At(4));
            // The drop at 1 s was refused while slot 2 was locked; by 3 s the lock is gone and 2 +
            // 2 gives 3, emptying slot 4.
            g.Run("wait 1.5", "drag Box4/0 Box2", "wait 1");
            Assert.Equal(3, At(2));
            Assert.Equal(0, At(4));
        }
    }

    [Fact]
    public void NewRecordFarAboveRaisesLowBalls()
    {
        using (var g = Board(10, 10, 1, 3))
        {
            // The two 10s make a new record of 11; slot 2's level 1 is raised to 2 while slot 3's
            // level 3 stays, and the save matches.
            g.Run("drag Box1/0 Box0", "wait 1.5");
            Assert.Equal(11, At(0));
            Assert.Equal(2, At(2));
            Assert.Equal(3, At(3));
            Assert.Equal(new[] { 11, 0, 2, 3 }, Saved().Take(4));
        }
    }

    [Fact]
    public void MergeCounterOpensMergeRedEnvelope()
    {
        using (var g = Board(2, 1, 1))
        {
            // With HeChengNum at 0 this merge opens the video red-envelope offer; after ShowCost
            // the wallet holds a 合成红包 record and HeChengNum is above 0 again.
            BraleTecGetCostData.HeChengNum = 0;
            g.Run("drag Box2/0 Box1", "wait 1");
            Assert.Contains("GetCostWindow(Clone)/adImg: 看视频领取", g.Look("UIMgr"));
            g.Run("tap GetCostWindow(Clone) ShowCost", "wait 1.5");
            Assert.Contains("合成红包", braleTecWalletData.myWalleData().Select(w => w.type));
            Assert.True(BraleTecGetCostData.HeChengNum > 0);
        }
    }

    [Fact]
    public void QuickMergeOncePerSecondThenNothingToMerge()
    {
        using (var g = Board(1, 2, 1, 2))
        {
            // The second tap in the same moment is ignored: one merge, slot 2's 1 into slot 0,
            // giving 2, 2, 0, 2.
            g.Run("tap CanvasBottomBox OpenQuick", "tap CanvasBottomBox OpenQuick", "wait 0.8");
            Assert.Equal(new[] { 2, 2, 0, 2 }, new[] { At(0), At(1), At(2), At(3) });
            // At 1.1 s the next merge joins slot 3 into slot 1, making 3, and leaves slot 0's 2
            // alone; with 2, 3, 0, 0 nothing matches, so a later tap only shows a tip.
            g.Run("wait 0.3", "tap CanvasBottomBox OpenQuick", "wait 1");
            Assert.Equal(new[] { 2, 3, 0, 0 }, new[] { At(0), At(1), At(2), At(3) });
            Assert.Equal(new List<int> { 2, 3 }, BraleTecBallData.BallList);
            g.Run("wait 1", "tap CanvasBottomBox OpenQuick");
            Assert.Contains("commonTipsWindow(Clone)/lbTips: 没有可以合成的球球", g.Look("UIMgr"));
        }
    }

    [Fact]
    public void AutoMergesEveryTwoSeconds()
    {
        using (var g = Board(1, 1, 1, 1))
        {
            // Nothing merges in the first 1.9 s; by 2.6 s slot 1 has gone into slot 0 and by 4.6 s
            // slot 3 into slot 2.
            g.Run("tap CanvasBottomBox OpenAuto", "wait 1.9");
            Assert.Empty(BraleTecBallData.BallList);
            g.Run("wait 0.7");
            Assert.Equal(new[] { 2, 0, 1, 1 }, new[] { At(0), At(1), At(2), At(3) });
            g.Run("wait 2");
            Assert.Equal(new[] { 2, 0, 2, 0 }, new[] { At(0), At(1), At(2), At(3) });
            Assert.Equal(new[] { 2, 0, 2, 0 }, Saved().Take(4));
        }
    }

    [Fact]
    public void CashPieceAppearsFromLevelThreeAndClaimRemovesIt()
    {
        using (var g = Board(3, 0, 1))
        {
            // With HighestLevel 3 a cash piece appears after 30 s in slot 1, the first empty one,
            // saved as a negative value.
            g.Run("wait 30");
            Assert.Contains("Box1/ChessPieceCashItem(Clone): 红包", g.Look("SynthesisMgr"));
            Assert.True(Saved()[1] < 0);
            g.Restart();
            g.Run("click Box1/0", "wait 0.5");
            Assert.Contains("GetCostWindow(Clone)/BasicImg: 直接领取", g.Look("UIMgr"));
            g.Run("tap GetCostWindow(Clone) ShowCost", "wait 0.5");
            Assert.Equal(0, At(1));
            Assert.Equal(0, Saved()[1]);
            Assert.Contains("棋盘红包", braleTecWalletData.myWalleData().Select(w => w.type));
            Assert.Contains("RewardBoxWindow(Clone)", g.Look("UIMgr"));
            // 插屏次数用完后的一块要看视频
            BraleTecGetCostData.qiPan_VideoNum = 0;
            // With qiPan_VideoNum at 0 the next piece, saved as -1, needs a video, and it stays
            // until the video ends, between 0.5 s and 1.5 s after ShowCost.
            g.Run("tap RewardBoxWindow(Clone) Hide", "wait 30", "click Box1/0", "wait 0.5");
            Assert.Equal(-1, Saved()[1]);
            Assert.Contains("GetCostWindow(Clone)/adImg: 看视频领取", g.Look("UIMgr"));
            // 视频没看完时棋子还在
            g.Run("tap GetCostWindow(Clone) ShowCost", "wait 0.5");
            Assert.Equal(-1, At(1));
            g.Run("wait 1");
            Assert.Equal(0, At(1));
            Assert.Equal(2, braleTecWalletData.myWalleData().Count(w => w.type == "棋盘红包"));
            // 关掉时放的全屏视频也要看完才收走棋子并给奖励
            BraleTecGetCostData.CloseNum = 0;
            BraleTecGetCostData.qiPan_VideoNum = 0;
            g.Run("tap RewardBoxWindow(Clone) Hide", "wait 30", "click Box1/0", "wait 3", "tap GetCostWindow(Clone) btnHide", "wait 0.5");
            Assert.True(At(1) < 0);
            g.Run("wait 1");
            Assert.Equal(0, At(1));
            Assert.Equal(3, braleTecWalletData.myWalleData().Count(w => w.type == "棋盘红包"));
        }
    }

    [Fact]
    public void NoCashPieceBelowLevelThreeOrWithFivePieces()
    {
        using (var g = Board(2))
        {
            g.Run("wait 31");
            Assert.Equal(new[] { 2, 0 }, Saved().Take(2));
        }
        // Five pieces already on the board (-2 in slots 1 to 5) keep a sixth out of slot 6.
        using (var g = Board(3, -2, -2, -2, -2, -2))
        {
            g.Run("wait 31");
            Assert.Equal(0, Saved()[6]);
        }
    }

    [Fact]
    public void LevelUpWindowGivesHpForVideo()
    {
        using (var g = Board(6, 6))
        {
            BraleTecBasicData.PlayerHP = 5;
            // Two 6s make level 7, which opens the level-up window; its HP button after the video
            // adds 20 (5 to 25) and closes that window.
            g.Run("drag Box1/0 Box0", "wait 0.5");
            Assert.Contains("LevelUpWindow(Clone)/lbBasicLevel: LV.7", g.Look("UIMgr"));
            g.Run("tap LevelUpWindow(Clone) addPlayerHP", "wait 1.5");
            Assert.Equal(25, BraleTecBasicData.PlayerHP);
            string screen = g.Look("UIMgr");
            Assert.Contains("AddLifeWindow(Clone)/lbTips: +20", screen);
            Assert.DoesNotContain("LevelUpWindow", screen);
        }
    }

    [Fact]
    public void LevelPlusOneOfferRaisesMergedBall()
    {
        using (var g = Board(3, 1, 1, 1, 1))
        {
            BraleTecGetCostData.HeChengNum = 9;
            BraleTecGetCostData.HeChengNumtoVideo = 0;
            // HeChengNum 9 and HeChengNumtoVideo 0 make this 1 + 1 merge offer a level +1; taking
            // it turns the new 2 into 3, so BallList holds 2 and 3.
            g.Run("drag Box2/0 Box1", "wait 2");
            Assert.Contains("commonRewardWindow(Clone)/lbTips: 弹球等级+1", g.Look("UIMgr"));
            g.Run("tap commonRewardWindow(Clone) btnGet", "wait 0.5");
            Assert.Equal(3, At(1));
            Assert.Equal(new List<int> { 2, 3 }, BraleTecBallData.BallList);
            Assert.DoesNotContain("commonRewardWindow", g.Look("UIMgr"));
            // 关闭也照样升级
            BraleTecGetCostData.HeChengNumtoVideo = 0;
            g.Run("wait 2", "drag Box4/0 Box3", "wait 2", "tap commonRewardWindow(Clone) btnHide", "wait 0.5");
            Assert.Equal(3, At(3));
            Assert.Equal(new[] { 3, 3, 0, 3 }, Saved().Take(4));
            // 购买计数用完: 买到的球升一级, 不进弹球区
            BraleTecGetCostData.BuyNum = 0;
            g.Run("tap BtnBuy BuyItemBall", "wait 0.5");
            Assert.Contains("commonRewardWindow(Clone)/lbBtn: 领取弹球", g.Look("UIMgr"));
            // The field size is taken before the claim to show the raised bought ball, 1 to 2 in
            // slot 2, adds no ball to waitBall.
            int field = BallMgr.ins.waitBall.Count;
            g.Run("tap commonRewardWindow(Clone) btnGet", "wait 0.5");
            Assert.Equal(2, At(2));
            Assert.Equal(field, BallMgr.ins.waitBall.Count);
        }
    }
}
