// 场景: 代替 Unity 的 Loading 与 Game 两个场景文件, 只放脚本查找的物体, 标签, 以及检视面板里交给脚本的物体与列表.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Each scene name is paired with its builder method, which LoadScene uses when that scene
        // is requested.
        SceneManager.Register("Loading", Loading);
        SceneManager.Register("Game", Game);
    }

    // 预制体上固定的文字 (按钮上的字)
    internal static Text Caption(GameObject go, string text)
    {
        // The Text is added with AddComponent, so nothing is filled. It is returned so callers can
        // keep the reference.
        Text t = go.AddComponent<Text>();
        t.text = text;
        return t;
    }

    // 带碰撞体和标签的物体 (金币区, 红包, 发射区, 终点)
    static GameObject Body(string name, string tag, bool trigger, float x, float y)
    {
        // A Body is top-level at (x, y) with a BoxCollider2D. Player.Contact requires colliders on
        // both sides and uses the trigger flag set here to choose its messages.
        GameObject go = Kit.Obj(name, null, x, y);
        go.tag = tag;
        go.AddComponent<BoxCollider2D>().isTrigger = trigger;
        return go;
    }

    // 底部工具区的红点, 数字在红点里面
    static GameObject Badge(Component box, string name, out Text num)
    {
        // For name "Sign" this builds RedPoint_Sign under box with a Text child RedPointNum_Sign.
        // The point is returned and the Text comes back through num.
        GameObject point = Kit.Obj("RedPoint_" + name, box.transform);
        num = Kit.Child<Text>(point.transform, "RedPointNum_" + name);
        return point;
    }

    static void Loading()
    {
        // AsMgr is created in Loading. Its Awake marks it DontDestroyOnLoad, so it carries into
        // Game.
        Kit.Obj("AsMgr").AddComponent<AsMgr>();
        Kit.Obj("SoundMgr").AddComponent<SoundMgr>();

        // loading 的子物体只放提示条 (ShowCommonNews 复用其中隐藏的), 页面放在它旁边
        Transform canvas = Kit.Obj("Canvas").transform;
        // loading is added with AddComponent, so no fill runs and each field it uses is assigned
        // by hand below.
        loading l = Kit.Obj("loading", canvas).AddComponent<loading>();
        l.progressBackground = Kit.Obj("progressBackground", canvas);
        l.progress = Kit.Child<Image>(l.progressBackground.transform, "progress");
        l.Authorization = Kit.Obj("Authorization", canvas);
        Caption(Kit.Obj("btnLogin", l.Authorization.transform), "微信授权登录");
        l.btnAgreement = Kit.Obj("btnAgreement", canvas);
        Caption(l.btnAgreement, "《用户协议》");
        l.agreementWindow = Kit.Obj("agreementWindow", canvas);
        Caption(Kit.Obj("lbTitle", l.agreementWindow.transform), "用户协议");
        l.agreementContent = Kit.Obj("agreementContent", l.agreementWindow.transform).transform;
    }

    static void Game()
    {
        Kit.Obj("UIMgr").AddComponent<UIMgr>();

        // 合成区: 十二个格子, 左右各两列三行, 名字是格子编号 Box0..Box11
        SynthesisMgr synthesis = Kit.Obj("SynthesisMgr", null, 540, 500).AddComponent<SynthesisMgr>();
        synthesis.AllLeftBoxList = new List<Transform>();
        synthesis.AllRightBoxList = new List<Transform>();
        synthesis.AllBoxList = new List<Transform>();
        RectTransform left = Kit.Obj("LeftBoxList", synthesis.transform, -225, 0).transform;
        Transform right = Kit.Obj("RightBoxList", synthesis.transform, 225, 0).transform;
        left.sizeDelta = new Vector2(300, 450);
        for (int i = 0; i < 12; i++)
        {
            // Boxes 0–5 go under the left list and 6–11 under the right. x = i%2*150-75 gives -75
            // or 75, and y = 150-(i%6/2)*150 gives 150, 0 or -150. For example, Box7 sits at (75,
            // 150) and Box4 at (-75, -150).
            Transform box = Kit.Obj("Box" + i, i < 6 ? left : right, i % 2 * 150 - 75, 150 - i % 6 / 2 * 150).transform;
            if (i >= 6)
            {
                // AllRightBoxList receives Box6 through Box11 in that order.
                synthesis.AllRightBoxList.Add(box);
            }
        }
        // Fill runs after the lists are assigned, so it only adds children for engine fields still
        // unset.
        Kit.Fill(synthesis);

        BuyItem buy = Kit.Obj("BtnBuy", null, 540, 150).AddComponent<BuyItem>();
        buy.LevelBG = Kit.Obj("LevelBG", buy.transform);
        buy.LbBuyLevel = Kit.Child<Text>(buy.LevelBG.transform, "LbBuyLevel");
        // Fill creates AdButton as a child, which the caption below needs.
        Kit.Fill(buy);
        Caption(buy.AdButton, "看视频");

        TopBoxMgr top = Kit.Obj("TopBoxMgr", null, 540, 1850).Add<TopBoxMgr>();
        GameObject tixian = Kit.Obj("Top_TixianIcon", top.transform, 400, 0);
        Caption(tixian, "提现");

        CanvasBottomBox bottom = Kit.Obj("CanvasBottomBox", null, 540, 50).AddComponent<CanvasBottomBox>();
        // The out argument writes the Text straight into the manager's public field.
        bottom.RedPoint_Sign = Badge(bottom, "Sign", out bottom.RedPointNum_Sign);
        bottom.RedPoint_Wallet = Badge(bottom, "Wallet", out bottom.RedPointNum_Wallet);
        bottom.RedPoint_TurnTable = Badge(bottom, "TurnTable", out bottom.RedPointNum_TurnTable);
        bottom.RedPoint_Misson = Badge(bottom, "Misson", out bottom.RedPointNum_Misson);

        // 弹球区: 顶部候补球的起点, 方块地图, 发射器
        BallMgr balls = Kit.Obj("BallMgr", null, 540, 1300).Add<BallMgr>();
        balls.startPoint = new List<Transform>();
        for (int i = 0; i < 4; i++)
        {
            // The four start points sit 300 above BallMgr at x = -300, -100, 100 and 300 relative
            // to it.
            balls.startPoint.Add(Kit.Obj("StartPoint" + i, balls.transform, -300 + 200 * i, 300).transform);
        }
        // NullBallTips exists here because Add<BallMgr> filled it.
        Caption(balls.NullBallTips, "快去合成球球吧");
        Kit.Obj("MapMgr", null, 540, 1000).AddComponent<MapMgr>();

        NewShootBoxMgr shoot = Kit.Obj("NewShootBoxMgr", null, 540, 1550).AddComponent<NewShootBoxMgr>();
        shoot.Arrow = Kit.Obj("Arrow", shoot.transform).transform;
        shoot.ArrowMouth = Kit.Obj("ArrowMouth", shoot.Arrow, 0, 100).transform;
        Kit.Fill(shoot);
        Kit.Obj("ShootBoxMgr", null, 540, 1600).Add<ShootBoxMgr>();
        Body("ShootBallBox", "Untagged", true, 540, 1650).AddComponent<ShootBallBox>();
        Kit.Obj("ShootDoor", null, 540, 1600).AddComponent<ShootDoor>();
        Kit.Obj("ShootHead", null, 540, 1700).AddComponent<ShootHead>();

        // The four RedBox triggers sit 200 apart and differ only in name, position and tag.
        Body("RedBox_Mini", "MiniGold", true, 240, 800).Add<RedBox>();
        Body("RedBox_Middle", "MiddleGold", true, 440, 800).Add<RedBox>();
        Body("RedBox_Big", "BigGold", true, 640, 800).Add<RedBox>();
        Body("RedBox_Reward", "RewardScore", true, 840, 800).Add<RedBox>();
        Body("Zone", "Zone", true, 540, 1500);
        // Finish is the only non-trigger body here. A contact with it uses OnCollision unless the
        // other collider is a trigger.
        Body("Finish", "Finish", false, 540, 750);
        Body("Null", "Null", true, 100, 750);

        Kit.Obj("PlayMgr", null, 540, 1750).Add<PlayMgr>();
        GameObject ad = Kit.Obj("TopAdScroll", null, 540, 1780);
        ad.AddComponent<ScrollRect>();
        ad.AddComponent<TopAdScroll>();

        // 提示条挂在 CanvasNewsMgr 下; 红包飞行的父物体不能在它下面
        CanvasNewsMgr news = Kit.Obj("CanvasNewsMgr").AddComponent<CanvasNewsMgr>();
        news.HPReward = Kit.Obj("HPReward").transform;

        // 新手引导: 第0步提现, 第1步购买, 第2步合成区, 第3步弹球区
        Transform canvasMask = Kit.Obj("CanvasMask").AddComponent<Canvas>().transform;
        NewplayerMaskMgr guide = Kit.Obj("NewplayerMaskMgr", canvasMask).AddComponent<NewplayerMaskMgr>();
        guide.b_Mask = Kit.Obj("b_Mask", guide.transform).AddComponent<BasicCircleGuidanceController>();
        guide.b_Mask.gameObject.AddComponent<GuidanceEventPenetrate>();
        Kit.Obj("mask", guide.b_Mask.transform);
        guide.b_Mask.ImgHand = Kit.Child<Image>(guide.b_Mask.transform, "ImgHand").gameObject;
        guide.TipsParent = Kit.Obj("TipsParent", guide.transform);
        guide.lbTips = Kit.Child<Text>(guide.TipsParent.transform, "lbTips");
        // Fill creates btnNewPlayer and any other engine fields not set above.
        Kit.Fill(guide);
        Caption(guide.btnNewPlayer, "点击继续");
        // targetList is indexed by guide step and must stay in step with TipsList below. For
        // example, step 2 points at the left box list with the tip about dragging two same balls.
        guide.targetList.AddRange(new RectTransform[] { tixian.transform, buy.gameObject.transform, left, (RectTransform)balls.AllBallParent });
        guide.TipsList.AddRange(new[] { "合成球球赚红包，红包可以提现", "点击购买球球", "拖动两个相同的球球进行合成", "合成的球球会进入弹球区撞击方块赚红包" });
    }
}
