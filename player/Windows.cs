// 窗口预制体: 代替 Resources/Prefab/UIPrefab/ 下的窗口, 每个挂着它的 BaseUI 脚本, 只放脚本的字段与查找要用的子物体.
// 检视面板里连到按钮上的方法不用搭, 点按即 tap 窗口名(Clone) 方法名.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Windows
{
    public static void Register()
    {
        // Each call registers "Prefab/UIPrefab/" plus the class name, so a builder exists for each
        // window type listed.
        Window<LevelUpWindow>();
        Window<turnTableWindow>(w =>
        {
            // FreeTips and ADTips already exist when this lambda runs, because Add<T> filled them.
            Scenes.Caption(w.FreeTips, "免费");
            Scenes.Caption(w.ADTips, "看视频");
        });
        Window<Level_CashOutWindow>();
        Window<DividentsWindow>(w => Title(w, "红包来袭"));
        Window<RewardBoxWindow>(w => w.iconSprite = Icons());
        Window<AddLifeWindow>();
        Window<missonWindow>();
        Window<GetCostWindow>(w =>
        {
            w.iconSprite = Icons();
            Scenes.Caption(w.adImg, "看视频领取");
            Scenes.Caption(w.BasicImg, "直接领取");
            Scenes.Caption(w.btnClose, "关闭");
        });
        Window<CashOutWindow>(CashOut);
        Window<walletDataWindow>(w => Title(w, "提现记录"));
        Window<walletExplainWindow>(w => Title(w, "提现说明"));
        Window<SettingWindow>(w =>
        {
            w.SoundBtn = Slide(w, "SoundBtn");
            w.MusicBtn = Slide(w, "MusicBtn");
        });
        Window<IllustratedWindow>();
        Window<offLineWindow>();
        Window<commonRewardWindow>();
        Window<SigninWindow>(w =>
        {
            for (int day = 1; day <= 7; day++)
            {
                // The seven items day1–day7 are parented under SigninItemBox. Add<signinItem>
                // fills lbDay, lbReward, chooseBG and lockBG before they are used below.
                signinItem item = Kit.Obj("day" + day, w.SigninItemBox).Add<signinItem>();
                item.day = day;
                item.lbDay.gameObject.AddComponent<Outline>();
                item.lbReward.gameObject.AddComponent<Outline>();
                Scenes.Caption(item.chooseBG, "今日");
                Scenes.Caption(item.lockBG, "已领取");
            }
        });
        Window<LogOffWindow>(w => Title(w, "注销账号"));
        Window<CashOutSuccessWindow>(w => Title(w, "提现成功"));
        Window<commonTipsWindow>();
    }

    // 窗口以脚本类名命名, 与 UIType.UIName 一致
    static void Window<T>(Action<T> build = null) where T : BaseUI
    {
        string name = typeof(T).Name;
        Kit.Prefab("Prefab/UIPrefab/" + name, () =>
        {
            // Add<T> fills the window's engine fields first. The optional build step then adds
            // captions and extra children, and the root object is returned.
            T w = Kit.Obj(name).Add<T>();
            build?.Invoke(w);
            return w.gameObject;
        });
    }

    static void Title(Component w, string text)
    {
        Scenes.Caption(Kit.Obj("lbTitle", w.transform), text);
    }

    // 奖励图标: 0 金币, 1 红包币
    static List<Sprite> Icons()
    {
        // A new list is made each time a window is built, so no two windows share sprites.
        return new List<Sprite> { new Sprite { name = "金币" }, new Sprite { name = "红包币" } };
    }

    // 滑动按钮: 0 BG开 1 BG关 2 滑块开 3 滑块关
    static SlideBtn Slide(Component w, string name)
    {
        SlideBtn b = Kit.Obj(name, w.transform).Add<SlideBtn>();
        // Fresh Sprite objects are made for each button, carrying only their names.
        b.imgList = new[] { "BG开", "BG关", "滑块开", "滑块关" }.Select(s => new Sprite { name = s }).ToArray();
        return b;
    }

    // 提现档位按钮按金额分档 (Json/VideoCashOutMisson 的三档), 外加视频币进度提示
    static void CashOut(CashOutWindow w)
    {
        for (int i = 1; i <= 3; i++)
        {
            // Three buttons, cashOutButton1 to cashOutButton3, are created. Their script is added
            // with AddComponent, so isLockBG is the only field set by hand.
            GameObject btn = Kit.Obj("cashOutButton" + i, w.transform);
            btn.AddComponent<Button>();
            Kit.Child<Text>(btn.transform, "LbCash");
            Kit.Obj("textBox", btn.transform);
            Scenes.Caption(Kit.Obj("isChoose", btn.transform), "已选择");
            Kit.Child<Text>(Kit.Obj("TipBG", btn.transform).transform, "CashOutTimeTips");
            WalletWindow_VideoCashOutButton b = btn.AddComponent<WalletWindow_VideoCashOutButton>();
            b.isLockBG = Kit.Obj("isLock", btn.transform);
            Scenes.Caption(b.isLockBG, "已提现");
            // cashOutButtons is not created here, and Fill never creates lists, so the list must
            // already be non-null.
            w.cashOutButtons.Add(b);
        }
        w.tipsBox = Kit.Obj("tipsBox", w.transform).AddComponent<wallet_ItemHr>();
        // The lists are created here because tipsBox was added with AddComponent, and Fill would
        // not create lists anyway.
        w.tipsBox.lbMissonList = new List<Text>();
        w.tipsBox.ImgMissonList = new List<Image>();
        for (int i = 1; i <= 3; i++)
        {
            // The label and image for each index are added together, so lbMissonList[k] and
            // ImgMissonList[k] belong to the same entry, for k from 0 to 2.
            w.tipsBox.lbMissonList.Add(Kit.Child<Text>(w.tipsBox.transform, "lbMisson" + i));
            w.tipsBox.ImgMissonList.Add(Kit.Child<Image>(w.tipsBox.transform, "ImgMisson" + i));
        }
    }
}
