/*
 * Presents a reward popup whose behaviour depends on the CostType passed to OnShow. OnShow stores
 * the amount, the type and an optional board-box id or mission name, animates the top panel in,
 * and picks the icon and whether the ad or basic button is shown. ShowCost grants the reward,
 * either at once or inside a video-ad callback, by opening RewardBox with the amount and type,
 * updating wallet, mission or sign-in data and hiding this window. btnHide routes ad-gated types
 * through ClosetoWindowReward, which after enough closes offers the same reward behind a window
 * ad.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class GetCostWindow : BaseUI {

    /// <summary>
    /// Index 0 is the gold icon and index 1 the other reward icon, so at least two sprites must be
    /// assigned.
    /// </summary>
    public List<Sprite> iconSprite = new List<Sprite>();
    /// <summary>
    /// Parsed from param[0] in OnShow and passed on unchanged to RewardBox and to the wallet
    /// records.
    /// </summary>
    float cashNum;
    public GameObject TopBox2;
    public GameObject openBG;
    public Text lbCashNum;
    public GameObject btnClose;

    public Image imgRewardIcon;
    public GameObject adImg;
    public GameObject BasicImg;

    CostType rewardType;
    public Text lbReward;
    /// <summary>
    /// Board item removed through SynthesisMgr after a qiPang reward; set only for that type.
    /// </summary>
    int SyntherisBoxID;
    /// <summary>
    /// Set only for misson rewards and used to complete and log that mission.
    /// </summary>
    string missonName = "";

    //TopBox2
    public void ShowTopBox2()
    {
        // The panel is snapped to local y 120 first, so every show replays the 0.2 second spring
        // up to y 188 in local space.
        TopBox2.SetActive(true);

        Vector3 pos = Vector3.zero;
        pos.y = 120;
        openBG.transform.localPosition = pos;

        Vector3 pos2 = Vector3.zero;
        pos2.y = 188;
        iTween.MoveTo(openBG, iTween.Hash("position", pos2,
            "time", 0.2f,
            "easetype", iTween.EaseType.spring, "islocal", true));
    }

    protected override void OnShow(params object[] param) {

        // param[0] may be any object whose text parses as a float; param[1] is unboxed as the
        // CostType.
        cashNum = float.Parse(param[0].ToString());

        string cashText = "" + cashNum;
         rewardType = (CostType)param[1];

        // The close button is hidden on every show; ShowRewardTips re-enables it after three
        // seconds for types that show the ad button.
        TopBox2.SetActive(false);
        btnClose.SetActive(false);

        if (rewardType == CostType.qiPang)
        {
            // param[2] is read only for qiPang (box id) and misson (name), so other types can pass
            // just two parameters.
            SyntherisBoxID = int.Parse(param[2].ToString());
        }else if(rewardType == CostType.misson){
			missonName = param[2].ToString();
		}

        if (rewardType == CostType.miniGoldZone || rewardType == CostType.middleGoldZone
            || rewardType == CostType.bigGoldZone)
        {
            // Gold-zone amounts are floored before formatting, so 12.7 is handed to
            // Utils.SwithToString as 12, with two leading spaces.
            cashText = "  " + Utils.SwithToString(Mathf.FloorToInt(cashNum));
        }


        lbCashNum.text = cashText;
        ShowTopBox2();
        ShowRewardTips();
    }

    private void ShowRewardTips()
    {

        // Gold-type rewards (the three gold zones, gold turntable, offline and level-up) use the
        // first sprite and label; every other type uses the second.
        if (rewardType == CostType.miniGoldZone || rewardType == CostType.middleGoldZone
                || rewardType == CostType.bigGoldZone ||
            rewardType == CostType.TurnTable_Gold
            || rewardType == CostType.OffLine
            || rewardType == CostType.LevelUp
            )
        {
            lbReward.text = "金币";
            imgRewardIcon.sprite = iconSprite[0];
            imgRewardIcon.SetNativeSize();
        }
        else
        {
            lbReward.text = "红包币";
            imgRewardIcon.sprite = iconSprite[1];
            imgRewardIcon.SetNativeSize();
        }

        // Types granted without a video, plus qiPang when GetQiPanType is not 1, show the basic
        // button; all others show the ad button and a delayed close button.
        if (rewardType == CostType.miniGoldZone || rewardType == CostType.middleGoldZone
                  || rewardType == CostType.TurnTable_Gold
                  || rewardType == CostType.TurnTable_Coin
                  || (rewardType == CostType.qiPang
                  && BraleTecGetCostData.GetQiPanType != 1) ||
            (rewardType == CostType.LevelUp || rewardType == CostType.rewardZone_Min)
                  )
        {
            adImg.SetActive(false);
            BasicImg.SetActive(true);
        }
        else
        {
            adImg.SetActive(true);
            BasicImg.SetActive(false);
            // Invoke finds the method by this name, so it must match ShowbtnClose; the delay keeps
            // the close button hidden for three seconds.
            Invoke("ShowbtnClose", 3f);
        }
    }

    private void ShowbtnClose()
    {
        btnClose.gameObject.SetActive(true);
    }

    public void ShowCost()
    {
        // When the ad manager instance is missing, nothing is granted and the window stays open.
        if (AsMgr.ins)
        {
            switch (rewardType)
            {
                // OffLine grants nothing here and does not hide the window.
                case CostType.OffLine:
                    break;
                case CostType.lihongBao:
                    // The reward is applied only inside the ad callback, so the window stays up
                    // until that callback runs.
                    AsMgr.ins.showVideoAd("领红包", delegate
                    {
                        object[] param = new object[] {
                            cashNum,
                            rewardType
                        };
                        UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                        BraleTecMissonData.AddMissonNum("领红包");
                        braleTecWalletData.addWalletData("领红包", cashNum);
                        // Consumes one remaining red packet and restarts the wait timer at its
                        // maximum before the bottom bar is told to refresh.
                        BraleTecGetCostData.HongbaoNum--;
                        BraleTecOfflineData.waitHongbaoTime = BraleTecOfflineData.waitMaxHongbaoTime;
                        GameEventConter.Instance.ExecuteEvent(GMEventType.UpdateBottomBox);
                        AsMgr.ins.setTrackingEvent(rewardType, null);
                        Hide();
                    });

                    break;
                case CostType.heCheng:
                    // The click is logged before the ad and the success only inside its callback.
                    AsMgr.ins.statisticalYMEvents("suijihongbao_click", "1");
                    AsMgr.ins.showVideoAd("合成红包", delegate
                    {
                        object[] param = new object[] {
                            cashNum,
                            rewardType
                        };
                        UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                        braleTecWalletData.addWalletData("合成红包", cashNum);
                        AsMgr.ins.statisticalYMEvents("suijihongbao_success", "1");
                        AsMgr.ins.setTrackingEvent(rewardType, null);
                        Hide();
                    });

                    break;
                case CostType.qiPang:
                    // Read once so the branches and the removal below agree on one mode: 0 and 2
                    // grant at once, 1 waits for a video.
                    var GetQiPanType = BraleTecGetCostData.GetQiPanType;
                    AsMgr.ins.statisticalYMEvents("qipanhognbao_click", "1");
                    if (GetQiPanType == 0)
                    {
                        //基础档
                        object[] param = new object[] {
                            cashNum,
                            rewardType
                        };
                        UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                        braleTecWalletData.addWalletData("棋盘红包", cashNum);

                        AsMgr.ins.statisticalYMEvents("qipanhognbao_success", "1");

                        Hide();
                    }

                    else if (GetQiPanType == 1)
                    {
                        //广告
                        AsMgr.ins.showVideoAd("棋盘红包", delegate
                        {
                            object[] param = new object[] {
                            cashNum,
                            rewardType
                        };
                            UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                            braleTecWalletData.addWalletData("棋盘红包", cashNum);

                            AsMgr.ins.statisticalYMEvents("qipanhognbao_success", "1");
                            AsMgr.ins.setTrackingEvent(rewardType, null);
                            //看完视频才收走棋子
                            SynthesisMgr.ins.DelItem(SyntherisBoxID);
                            Hide();
                        });


                    }
                    else if (GetQiPanType == 2)
                    {
                        object[] param = new object[] {
                            cashNum,
                            rewardType
                        };
                        UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                        braleTecWalletData.addWalletData("棋盘红包", cashNum);

                        AsMgr.ins.statisticalYMEvents("qipanhognbao_success", "1");

                        Hide();
                    }

                    // Every mode except 1 removes the board item here, straight after the branch
                    // above; mode 1 removes it inside its ad callback instead.
                    if (GetQiPanType != 1)
                        SynthesisMgr.ins.DelItem(SyntherisBoxID);
                    break;
                case CostType.misson:

                    AsMgr.ins.showVideoAd("任务奖励", delegate
                    {
                        object[] param = new object[] {
                            cashNum,
                            rewardType
                        };
                        UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                        // The mission is completed before the wallet record, and both task events
                        // log the mission name.
                        BraleTecMissonData.missonComplete(missonName);
                        braleTecWalletData.addWalletData("任务", cashNum);
                        AsMgr.ins.statisticalYMEvents("task_finish", missonName);
                        AsMgr.ins.statisticalYMEvents("renwu_finish", missonName);
                        AsMgr.ins.setTrackingEvent(rewardType, null);
                        Hide();
                    });

                    break;
                case CostType.blockhongBao:
                    AsMgr.ins.showVideoAd("方块红包", delegate
                    {
                        object[] param = new object[] {
                            cashNum,
                            rewardType
                        };
                        UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                        braleTecWalletData.addWalletData("方块红包", cashNum);
                        AsMgr.ins.setTrackingEvent(rewardType, null);
                        Hide();
                    });
                    break;
                case CostType.miniGoldZone:
                    // The small gold zone opens RewardBox directly, with no ad, wallet record or
                    // tracking call.
                    object[] param2 = new object[] {
                        cashNum,
                            rewardType
                    };
                    UIMgr.ins.ShowUI(GameUIType.RewardBox, param2);
                    Hide();
                    break;
                case CostType.middleGoldZone:
                    object[] param3 = new object[] {
                        cashNum,
                            rewardType
                    };
                    UIMgr.ins.ShowUI(GameUIType.RewardBox, param3);
                    // The interstitial is requested after RewardBox opens, with 0.75 as its
                    // wait-time argument, and the window hides without waiting for it.
                    AsMgr.ins.showInterstitialAdWaitTime("掉落中红包", 0.75f);

                    Hide();
                    break;
                case CostType.bigGoldZone:
                    // The big gold zone needs a video but adds no wallet record, unlike the
                    // red-packet types.
                    AsMgr.ins.showVideoAd("掉落大金币", delegate
                    {
                        object[] param = new object[] {
                            cashNum,
                            rewardType
                        };
                        UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                        AsMgr.ins.setTrackingEvent(rewardType, null);
                        Hide();
                    });
                    break;
                case CostType.rewardZone_Min:
                    // rewardZone_Min adds the wallet record at once, while rewardZone_Big below
                    // needs a video for the same record label.
                    object[] param4 = new object[] {
                        cashNum,
                            rewardType
                    };
                    UIMgr.ins.ShowUI(GameUIType.RewardBox, param4);

                    braleTecWalletData.addWalletData("红包奖励", cashNum);
                    AsMgr.ins.setTrackingEvent(rewardType, null);
                    Hide();
                    break;
                case CostType.rewardZone_Big:
                    AsMgr.ins.showVideoAd("大掉落红包", delegate
                    {
                        object[] param = new object[] {
                            cashNum,
                            rewardType
                        };
                        UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                        braleTecWalletData.addWalletData("红包奖励", cashNum);
                        AsMgr.ins.setTrackingEvent(rewardType, null);
                        Hide();
                    });

                    break;
                case CostType.signin:
                    AsMgr.ins.showVideoAd("签到", delegate
                    {
                        object[] param = new object[] {
                            cashNum,
                            rewardType
                        };
                        UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                        braleTecWalletData.addWalletData("每日签到", cashNum);
                        // Sign-in is completed and the bottom bar refreshed only after the video
                        // finishes.
                        BraleTecSigninData.CompleteSignin();
                        GameEventConter.Instance.ExecuteEvent(GMEventType.UpdateBottomBox);
                        AsMgr.ins.setTrackingEvent(rewardType, null);
                        Hide();
                    });
                    break;
                case CostType.LevelUp:
                    // LevelUp and both turntable types only open RewardBox and hide, with no
                    // wallet or tracking call here.
                    object[] param5 = new object[] {
                        cashNum,
                            rewardType
                    };
                    UIMgr.ins.ShowUI(GameUIType.RewardBox, param5);
                    Hide();
                    break;
                case CostType.TurnTable_Coin:

                    object[] param6 = new object[] {
                        cashNum,
                            rewardType
                    };
                    UIMgr.ins.ShowUI(GameUIType.RewardBox, param6);
                    Hide();
                    break;
                case CostType.TurnTable_Gold:
                    object[] param7 = new object[] {
                        cashNum,
                            rewardType
                    };
                    UIMgr.ins.ShowUI(GameUIType.RewardBox, param7);
                    Hide();
                    break;
            }
        }

    }


    /// <summary>
    /// Closing one of the types that ShowCost gates behind a video goes through
    /// ClosetoWindowReward; every other type just hides.
    /// </summary>
    public void btnHide()
    {
        if (rewardType == CostType.lihongBao || rewardType == CostType.heCheng
                      || rewardType == CostType.misson || rewardType == CostType.signin
                      || rewardType == CostType.blockhongBao
                      || rewardType == CostType.bigGoldZone
                      || rewardType == CostType.rewardZone_Big
                      || (rewardType == CostType.qiPang
                      && BraleTecGetCostData.GetQiPanType == 1))
        {

            ClosetoWindowReward();
        }
        else
        {
            Hide();
        }
    }

    /// <summary>
    /// Counts closes down in CloseNum; once it drops below zero while Max_close_red_fullscreen is
    /// positive, SetMaxCloseNum is called and a window ad offers the reward anyway. Example: with
    /// CloseNum at 1 the first close leaves 0 and just hides, and the second makes it -1 and shows
    /// the ad.
    /// </summary>
    private void ClosetoWindowReward()
    {
        BraleTecGetCostData.CloseNum--;

        if (BraleTecGetCostData.CloseNum < 0 && BraleTecGetCostData.Max_close_red_fullscreen > 0)
        {
            BraleTecGetCostData.SetMaxCloseNum();
            if (AsMgr.ins)
            {
                switch (rewardType)
                {
                    case CostType.lihongBao:
                        // Each callback repeats the matching ShowCost reward and also lowers
                        // Max_close_red_fullscreen, which counts toward the positive check above.
                        AsMgr.ins.showWindowAD("领红包", delegate
                        {
                            object[] param = new object[] {
                            cashNum,
                            rewardType
                        };
                            UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                            BraleTecMissonData.AddMissonNum("领红包");
                            braleTecWalletData.addWalletData("领红包", cashNum);
                            BraleTecGetCostData.HongbaoNum--;
                            BraleTecOfflineData.waitHongbaoTime = BraleTecOfflineData.waitMaxHongbaoTime;
                            GameEventConter.Instance.ExecuteEvent(GMEventType.UpdateBottomBox);
                            AsMgr.ins.setTrackingEvent(rewardType, null);
                            BraleTecGetCostData.Max_close_red_fullscreen--;
                            Hide();
                        });
                        break;
                    case CostType.heCheng:
                        AsMgr.ins.statisticalYMEvents("suijihongbao_click", "1");
                        AsMgr.ins.showWindowAD("合成红包", delegate
                        {
                            object[] param = new object[] {
                                            cashNum,
                                            rewardType
                                        };
                            UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                            braleTecWalletData.addWalletData("合成红包", cashNum);
                            AsMgr.ins.statisticalYMEvents("suijihongbao_success", "1");
                            AsMgr.ins.setTrackingEvent(rewardType, null);
                            BraleTecGetCostData.Max_close_red_fullscreen--;
                            Hide();
                        });
                        break;
                    case CostType.qiPang:

                        // Only mode 1 is offered through a window ad here; other modes just hide.
                        if (BraleTecGetCostData.GetQiPanType == 1)
                        {
                            AsMgr.ins.statisticalYMEvents("qipanhognbao_click", "1");
                            AsMgr.ins.showWindowAD("棋盘红包", delegate
                            {
                                object[] param = new object[] {
                                    cashNum,
                                    rewardType
                                };
                                UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                                braleTecWalletData.addWalletData("棋盘红包", cashNum);

                                AsMgr.ins.statisticalYMEvents("qipanhognbao_success", "1");
                                AsMgr.ins.setTrackingEvent(rewardType, null);
                                BraleTecGetCostData.Max_close_red_fullscreen--;
                                // The board item is removed only once the window ad completes, as
                                // in ShowCost's mode 1.
                                SynthesisMgr.ins.DelItem(SyntherisBoxID);
                                Hide();
                            });
                        }
                        else
                        {
                            Hide();
                        }
                        break;
                    case CostType.misson:

                        AsMgr.ins.showWindowAD("任务奖励", delegate
                        {
                            object[] param = new object[] {
                                cashNum,
                                rewardType
                            };
                            UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                            BraleTecMissonData.missonComplete(missonName);
                            braleTecWalletData.addWalletData("任务", cashNum);
                            AsMgr.ins.statisticalYMEvents("task_finish", missonName);
                            AsMgr.ins.statisticalYMEvents("renwu_finish", missonName);
                            AsMgr.ins.setTrackingEvent(rewardType, null);
                            BraleTecGetCostData.Max_close_red_fullscreen--;
                            Hide();
                        });

                        break;
                    case CostType.signin:
                        AsMgr.ins.showWindowAD("每日签到", delegate
                        {
                            object[] param = new object[] {
                                    cashNum,
                                    rewardType
                                };
                            UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                            braleTecWalletData.addWalletData("每日签到", cashNum);
                            BraleTecSigninData.CompleteSignin();
                            GameEventConter.Instance.ExecuteEvent(GMEventType.UpdateBottomBox);
                            AsMgr.ins.setTrackingEvent(rewardType, null);
                            BraleTecGetCostData.Max_close_red_fullscreen--;
                            Hide();
                        });
                        break;
                    case CostType.blockhongBao:
                        AsMgr.ins.showWindowAD("方块红包", delegate
                        {
                            object[] param = new object[] {
                                cashNum,
                                rewardType
                            };
                            UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                            braleTecWalletData.addWalletData("方块红包", cashNum);
                            AsMgr.ins.setTrackingEvent(rewardType, null);
                            BraleTecGetCostData.Max_close_red_fullscreen--;
                            Hide();
                        });
                        break;
                    case CostType.bigGoldZone:
                        AsMgr.ins.showWindowAD("掉落大金币", delegate
                        {
                            object[] param = new object[] {
                                cashNum,
                                rewardType
                            };
                            UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                            AsMgr.ins.setTrackingEvent(rewardType, null);
                            BraleTecGetCostData.Max_close_red_fullscreen--;
                            Hide();
                        });
                        break;
                    case CostType.rewardZone_Big:
                        AsMgr.ins.showWindowAD("大掉落红包", delegate
                        {
                            object[] param = new object[] {
                                cashNum,
                                rewardType
                            };
                            UIMgr.ins.ShowUI(GameUIType.RewardBox, param);
                            braleTecWalletData.addWalletData("红包奖励", cashNum);
                            AsMgr.ins.setTrackingEvent(rewardType, null);
                            BraleTecGetCostData.Max_close_red_fullscreen--;
                            Hide();
                        });
                        break;
                }
            }
        }
        else
        {
            // When the counter has not run out, or the full-screen allowance is used up, closing
            // just hides the window.
            Hide();
        }
    }

    protected override void OnHide()
    {

    }

    protected override void OnInit()
    {

    }

    protected override void OnAwake()
    {

    }

    protected override void OnDestroy()
    {

    }
}
