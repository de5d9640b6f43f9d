/*
 * Runs the merge board, where each slot is a Transform and its first child, if any, is the ball or
 * cash piece in it. Slot levels are mirrored into BraleTecBasicData.SynthesisBox: positive for a
 * ball, negative for a cash piece, zero for empty. Awake collects the slots and subscribes to
 * events, Start rebuilds pieces from the saved levels, and Update runs three timers: periodic
 * cash-piece spawns, auto-merge and the idle hint hand. A merge destroys one ball, locks the
 * target slot in LockBoxID and plays a SynthesisAni. SynthesisAniEvenet and UnLock_HechengEvent
 * upgrade the target and release the lock. Board changes call SaveSynthesisBoxID through Invoke,
 * because Destroy only takes effect at the end of the frame and childCount would still count the
 * removed object.
 */
using System.Collections.Generic;
using UnityEngine;

public class SynthesisMgr : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other components such as CanvasBottomBox reach the board through it.
    /// </summary>
    public static SynthesisMgr ins;

    public List<Transform> AllLeftBoxList;
    public List<Transform> AllRightBoxList;
    /// <summary>
    /// Left slots followed by right slots; an index into this list is the box ID used by
    /// SynthesisBox, LockBoxID, ItemBall and the events.
    /// </summary>
    public List<Transform> AllBoxList;
    /// <summary>
    /// Countdown in seconds to the next cash-piece spawn attempt; Start overwrites it, and Update
    /// resets it from qiBaoTime.
    /// </summary>
    public float waitTime = BraleTecBasicData.MaxAddHPTime;

    public DragonBones.UnityArmatureComponent SynthesisLight_DragonBones;
    public DragonBones.UnityArmatureComponent BuildLight_DragonBones;

    public Animator SynthesisLight;
    public Animator BuildLight;

    /// <summary>
    /// Hint hand; ShowHand moves it between a mergeable pair, or parks it on BtnBuy.
    /// </summary>
    public GameObject MoveHand;

    //锁定整理区域合成位置
    private List<int> LockBoxID = new List<int>();

    /// <summary>
    /// Idle seconds before the hint appears; tips_WaitTime starts at 30, becomes MaxTIpsTime once
    /// the guide is past step 1, and UpdateHand_MaxTime resets it to MaxTIpsTime.
    /// </summary>
    private float MaxTIpsTime = 5f;
    private float tips_WaitTime = 30f;

    private GameObject SynthesisAni_Parent;

    //自动合成参数
    private bool isAutoSynthesis;
    /// <summary>
    /// AutoSynthesisTime is the remaining auto-merge duration and AutoBuildTime the gap between
    /// attempts, so auto mode tries one merge every 2 seconds.
    /// </summary>
    private float AutoSynthesisMaxTime = 100000f;
    private float AutoSynthesisTime;
    private float AutoBuildMaxTime = 2f;
    private float AutoBuildTime;

    private void Awake()
    {
        ins = this;

        Transform tmpLeft = this.transform.Find("LeftBoxList");
        Transform tmpRight = this.transform.Find("RightBoxList");
        // Left slots are added in sibling order, so left slot IDs follow the hierarchy order under
        // LeftBoxList.
        for (int i = 0; i < tmpLeft.childCount; i++)
        {
            Transform obj = tmpLeft.GetChild(i);
            AllLeftBoxList.Add(obj);
        }

        // The order of these AddRange calls fixes the box IDs, so changing it would move saved
        // balls to other slots.
        AllBoxList.AddRange(AllLeftBoxList);
        AllBoxList.AddRange(AllRightBoxList);

        GameEventConter.Instance.AddEvent(GMEventType.HideAllBall, HideAllBall);
        GameEventConter.Instance.AddEvent(GMEventType.ShowAllBall, ShowAllBall);

        SynthesisLight.gameObject.SetActive(false);
        BuildLight.gameObject.SetActive(false);

        MoveHand.SetActive(false);
        GameEventConter.Instance.AddEvent(GMEventType.SynthesisAni, SynthesisAniEvenet);
    }

    private void Start()
    {
        // Runs after Awake has filled AllBoxList, so saved index i lands in AllBoxList[i].
        initMgr();

        // Before the guide passes step 1, the first spawn waits 100 seconds and the hint keeps its
        // 30-second delay.
        if (BraleTecBasicData.PlayerGuide > 1)
        {
            waitTime = BraleTecBasicData.qiBaoTime();
            tips_WaitTime = MaxTIpsTime;
        }
        else
        {
            waitTime = 100f;
        }
        if (SynthesisLight_DragonBones != null)
        {
            SynthesisLight_DragonBones.gameObject.SetActive(false);
        }
        GameEventConter.Instance.AddEvent(GMEventType.UnLock_Hecheng, UnLock_HechengEvent);

    }

    private void OnDestroy()
    {
        GameEventConter.Instance.RemoveEvent(GMEventType.HideAllBall, HideAllBall);
        GameEventConter.Instance.RemoveEvent(GMEventType.ShowAllBall, ShowAllBall);
        GameEventConter.Instance.RemoveEvent(GMEventType.SynthesisAni, SynthesisAniEvenet);
        GameEventConter.Instance.RemoveEvent(GMEventType.UnLock_Hecheng, UnLock_HechengEvent);
    }

    private void Update()
    {
        // Spawning is skipped in demo mode; addNewItem may still place nothing, but the timer
        // restarts anyway.
        if (!BraleTecDataMgr.isDemo)
        {
            waitTime -= Time.deltaTime;
            if (waitTime <= 0f)
            {
                waitTime = BraleTecBasicData.qiBaoTime();
                addNewItem();
            }
        }
        //自动合成
        if (isAutoSynthesis)
        {
            AutoSynthesisTime -= Time.deltaTime;
            AutoBuildTime -= Time.deltaTime;
            if (AutoSynthesisTime <= 0f)
            {
                // Once the duration runs out, auto mode is switched off, but an interval that
                // reaches zero in this same frame still merges once.
                isAutoSynthesis = false;
            }
            if (AutoBuildTime <= 0f)
            {
                AutoBuildTime = AutoBuildMaxTime;
                AutoSynthesis();
            }
        }

        //引导箭头
        if (BraleTecBasicData.PlayerGuide > 4 && tips_WaitTime > 0)
        {
            tips_WaitTime -= Time.deltaTime;
            if (tips_WaitTime <= 0)
            {
                ShowHand();
            }
        }
    }

    private void ShowHand()
    {
        MoveHand.SetActive(true);
        // Takes the first pair of equal positive levels in slot order, e.g. slots 2 and 7 both at
        // level 4 send the hand looping from slot 2 to 7 every second; locked slots are not
        // checked here.
        for (int i = 0; i < AllBoxList.Count - 1; i++)
        {
            if (AllBoxList[i].childCount > 0)
            {
                int level = AllBoxList[i].GetChild(0).GetComponent<BasicItem>().level;
                if (level <= 0)
                {
                    continue;
                }
                for (int next = i + 1; next < AllBoxList.Count; next++)
                {
                    if (AllBoxList[next].childCount > 0)
                    {
                        int level_next = AllBoxList[next].GetChild(0).GetComponent<BasicItem>().level;
                        if (level == level_next)
                        {
                            MoveHand.transform.position = AllBoxList[i].transform.position;
                            iTween.MoveTo(MoveHand, iTween.Hash("position", AllBoxList[next].transform.position, "time", 1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
                            return;
                        }
                    }
                }
            }
        }
        // No pair found: the hand is parked on the buy button and not tweened.
        Vector3 buyPos = GameObject.Find("BtnBuy").transform.position;
        MoveHand.transform.position = buyPos;
    }

    public void UpdateHand_MaxTime()
    {
        // Called on every drag end, auto merge and new ball, so the hint only appears after
        // MaxTIpsTime seconds without such an action.
        tips_WaitTime = MaxTIpsTime;
        if (MoveHand.activeSelf)
        {
            iTween.Stop(MoveHand);
            MoveHand.SetActive(false);
        }
    }

    public void OpenQuick()
    {
        // A quick merge is one immediate AutoSynthesis call with no timer.
        AutoSynthesis();
    }

    public void OpenAutoSynthesis()
    {
        isAutoSynthesis = true;
        AutoSynthesisTime = AutoSynthesisMaxTime;
        // The first auto merge happens after one interval, not at once.
        AutoBuildTime = AutoBuildMaxTime;
    }

    //合成最高的球球
    private void AutoSynthesis()
    {
        // No merge happens while a window is open, and no "nothing to merge" tip is shown.
        if (UIMgr.ins.IsAnyUIOpen())
        {
            return;
        }
        UpdateHand_MaxTime();
        // Pairs are scanned in slot order; the lower-index slot i keeps its ball and becomes the
        // merge target, and the ball at next is destroyed.
        for (int i = 0; i < AllBoxList.Count - 1; i++)
        {
            if (LockBoxID.Contains(i) || AllBoxList[i].childCount == 0)
            {
                continue;
            }
            int level = AllBoxList[i].GetChild(0).GetComponent<BasicItem>().level;
            // Pieces with level 0 or below, and balls already at MaxLevel, are never merged.
            if (level <= 0 || level >= BraleTecBasicData.MaxLevel)
            {
                continue;
            }
            for (int next = i + 1; next < AllBoxList.Count; next++)
            {
                if (LockBoxID.Contains(next) || AllBoxList[next].childCount == 0)
                {
                    continue;
                }
                int level_next = AllBoxList[next].GetChild(0).GetComponent<BasicItem>().level;
                if (level == level_next)
                {
                    // The lock stops drags and further auto merges from using slot i until
                    // UnLock_HechengEvent removes it.
                    LockBoxID.Add(i);
                    Destroy(AllBoxList[next].GetChild(0).gameObject);
                    int endBoxId = i;
                    int endLeve = level_next + 1;

                    if (endLeve > BraleTecBasicData.HighestLevel)
                    {
                        BraleTecBasicData.HighestLevel = endLeve;
                        // Balls more than 9 levels below the new record are raised, e.g.
                        // HighestLevel 12 gives canMinLevel 3, so every ball below 3 becomes 3; at
                        // 10 or lower the value clamps to 1 and nothing changes.
                        int canMinLevel = BraleTecBasicData.HighestLevel - 9;
                        canMinLevel = canMinLevel > 0 ? canMinLevel : 1;
                        if (canMinLevel > 1)
                        {
                            UpdateSynthesisMap_miniLevel_Item(canMinLevel);
                        }
                    }
                    else
                    {
                        // Only merges that set no new record count down toward the reward windows.
                        SynthesisOpenWindow(endLeve, endBoxId);
                    }
                    SoundMgr.ins.PlaySound("fit");
                    // The target ball is hidden while the effect plays, and the pre-merge level is
                    // passed to the effect.
                    AllBoxList[endBoxId].GetChild(0).transform.GetComponent<ItemBall>().HideItem();
                    PlaySynthesisAni(AllBoxList[endBoxId].transform.position, endBoxId, level_next);
                    return;
                }
            }
        }
        // Reached only when no unlocked pair exists.
        object[] param = new object[1];
        param[0] = "没有可以合成的球球";
        UIMgr.ins.ShowUI(GameUIType.commonTips, param);
    }

    //解锁合成位置
    private void UnLock_HechengEvent(object[] args)
    {
        // Removes one occurrence of the box ID; an ID that is not locked is ignored.
        int endBoxId = int.Parse(args[0].ToString());
        int index = LockBoxID.IndexOf(endBoxId);
        if (index >= 0)
        {
            LockBoxID.RemoveAt(index);
        }
    }

    private void isLock_Hecheng_false()
    {
    }

    /// <summary>
    /// 拖拽合成
    /// </summary>
    /// <param name="dragItem"></param>
    public void onItemEndDrag(ItemBall dragItem)
    {
        //比较拖动结束以后位置坐标  离那个背包最近 返回该格子坐标
        float postemp = 10000000000f;
        // The drop point and slot positions are compared with z set to 0, so only the on-screen
        // distance counts.
        Vector3 middlePos = dragItem.transform.position;
        middlePos.z = 0;
        int posindex = -1;
        UpdateHand_MaxTime();
        for (int i = 0; i < AllBoxList.Count; i++)
        {
            Vector3 objPos = AllBoxList[i].position;
            objPos.z = 0;
            float tempPos = Vector3.Distance(objPos, middlePos);
            // Uses <=, so on equal distance the later slot wins; with a non-empty board some slot
            // is always chosen.
            if (tempPos <= postemp)
            {
                postemp = tempPos;
                posindex = i;
            }
        }
        if (posindex >= 0)
        {
            //判断目标背包内是否有物品
            if (AllBoxList[posindex].childCount == 0)
            {
                dragItem.transform.SetParent(AllBoxList[dragItem.boxID]);
                dragItem.regressionOldBox();
            }
            else
            {
                int levelDown = AllBoxList[posindex].GetChild(0).GetComponent<BasicItem>().level;

                // A merge needs an unlocked target holding a positive level equal to the dragged
                // ball's, both below MaxLevel; anything else sends the ball back.
                if (!LockBoxID.Contains(posindex) && levelDown > 0 && levelDown == dragItem.level && dragItem.level < BraleTecBasicData.MaxLevel && levelDown < BraleTecBasicData.MaxLevel)
                {
                    LockBoxID.Add(posindex);
                    // Guide step 3 is the first-merge tutorial; advancing to 4 closes its mask. The
                    // hint timer runs from step 5, after the ball step that Ball raises it to.
                    if (BraleTecBasicData.PlayerGuide == 3)
                    {
                        BraleTecBasicData.PlayerGuide++;
                        NewplayerMaskMgr._Ins.closeMask();
                        AsMgr.ins.statisticalYMEvents("xinshou_hecheng_1st", "1");
                    }

                    // The dragged ball is removed, and the ball already in the target slot becomes
                    // the merged one.
                    Destroy(dragItem.gameObject);

                    int endLeve = levelDown + 1;
                    if (endLeve > BraleTecBasicData.HighestLevel)
                    {
                        BraleTecBasicData.HighestLevel = endLeve;
                        AsMgr.ins.statisticalYMEvents("herolevel", endLeve.ToString());
                        // The level-up window opens only for records above level 6; the auto-merge
                        // path does not log the record or show this window.
                        if (BraleTecBasicData.HighestLevel > 6)
                        {
                            UIMgr.ins.ShowUI(GameUIType.levelUp, null);
                        }
                        int canMinLevel = BraleTecBasicData.HighestLevel - 9;
                        canMinLevel = canMinLevel > 0 ? canMinLevel : 1;
                        if (canMinLevel > 1)
                        {
                            UpdateSynthesisMap_miniLevel_Item(canMinLevel);
                        }
                    }
                    else
                    {
                        SynthesisOpenWindow(endLeve, posindex);
                    }

                    SoundMgr.ins.PlaySound("fit");
                    AllBoxList[posindex].GetChild(0).transform.GetComponent<ItemBall>().HideItem();
                    PlaySynthesisAni(AllBoxList[posindex].transform.position, posindex, levelDown);
                }
                else
                {
                    dragItem.transform.SetParent(AllBoxList[dragItem.boxID]);
                    dragItem.regressionOldBox();
                }
            }
        }

        // Saved one second later, after Destroy and the return move have taken effect.
        Invoke("SaveSynthesisBoxID", 1);
    }

    //合成开宝箱
    private void SynthesisOpenWindow(int levelUpID, int endBoxID)
    {
        // Both counters drop by one per non-record merge; the first one below zero decides which
        // window opens.
        BraleTecGetCostData.HeChengNum--;
        BraleTecGetCostData.HeChengNumtoVideo--;

        // The GetCost window is chosen first, and the method returns, so the video check waits
        // even though its counter was already decremented.
        if (BraleTecGetCostData.HeChengNum < 0)
        {
            object[] param = new object[2];
            param[0] = BraleTecBasicData.GetAddCoin(adType.Video);
            param[1] = CostType.heCheng;
            UIMgr.ins.ShowUI(GameUIType.GetCost, param);
            AsMgr.ins.statisticalYMEvents("suijihongbao_chuxian", "1");
            BraleTecGetCostData.SetMaxHeCheng();
            return;
        }

        if (BraleTecGetCostData.HeChengNumtoVideo < 0)
        {
            // While Max_Hecheng_fullvideo is above zero, an ad is shown, and its callback offers
            // level levelUpID + 1 at the target slot, e.g. two level-5 balls give 6 and the offer
            // is 7; otherwise the counter is just reset.
            if (BraleTecGetCostData.Max_Hecheng_fullvideo > 0)
            {
                BraleTecGetCostData.SetMaxHeChengtoVideo();
                AsMgr.ins.showWindowAD("合成等级加一", delegate ()
                {
                    object[] param = new object[3];
                    param[0] = commonRewardType.SyntherisLevelUp;
                    param[1] = levelUpID + 1;
                    param[2] = endBoxID;
                    UIMgr.ins.ShowUI(GameUIType.commonReward, param);
                    BraleTecGetCostData.Max_Hecheng_fullvideo--;
                });
                return;
            }
            BraleTecGetCostData.SetMaxHeChengtoVideo();
        }
    }

    //升级-小球再原地升级，隐藏更低级的小球
    private void UpdateSynthesisMap_miniLevel_Item(int minLevel)
    {
        // Raises in place every positive ball below minLevel to minLevel; it saves nothing itself.
        for (int i = 0; i < AllBoxList.Count; i++)
        {
            if (AllBoxList[i].childCount > 0)
            {
                int level = AllBoxList[i].GetChild(0).GetComponent<BasicItem>().level;

                if (level > 0 && minLevel > level)
                {
                    AllBoxList[i].GetChild(0).GetComponent<ItemBall>().InitForSynthesis(i, minLevel, false);
                }
            }
        }
    }

    //合成球触发升级
    private void SynthesisAniEvenet(object[] args)
    {
        // args[0] is the box ID, args[1] the new level, and args[2] equal to 1 lets
        // InitForSynthesis also send the merged ball to the pinball field.
        int endBoxId = int.Parse(args[0].ToString());
        int endLeve = int.Parse(args[1].ToString());

        // HighestLevel's setter keeps the record: a lower level leaves it as it is.
        BraleTecBasicData.HighestLevel = endLeve;
        PlaySynthesisLight(endBoxId);
        BraleTecMissonData.AddMissonNum("合成球");
        BraleTecBallData.AddBall(endLeve);

        int isBuild = int.Parse(args[2].ToString());

        AllBoxList[endBoxId].GetChild(0).GetComponent<ItemBall>().InitForSynthesis(endBoxId, endLeve, isBuild == 1);
        Invoke("SaveSynthesisBoxID", 0.05f);
    }

    //初始化合成背包里的球
    private void initMgr()
    {
        // Assumes SynthesisBox has no more entries than AllBoxList has slots.
        for (int i = 0; i < BraleTecBasicData.SynthesisBox.Count; i++)
        {
            int getLevel = BraleTecBasicData.SynthesisBox[i];

            if (getLevel > 0)
            {
                GameObject item = Instantiate(Resources.Load("Prefab/ItemPrefab/Item")) as GameObject;
                item.transform.SetParent(AllBoxList[i]);
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.GetComponent<ItemBall>().Init(i, getLevel);
            }
            else if (getLevel < 0)
            {
                GameObject item = Instantiate(Resources.Load("Prefab/ItemPrefab/ChessPieceCashItem")) as GameObject;
                item.transform.SetParent(AllBoxList[i]);
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                getLevel = -getLevel;
                item.GetComponent<ChessPieceCashItem>().Init(i, getLevel);
            }
        }
    }

    /// <summary>
    /// 检查区域内球球的UID
    /// </summary>
    /// <param name="uid">待判断的UID</param>
    /// <returns>true:该球存在, false:该球不存在</returns>
    public bool CheckUUID(string uid)
    {
        // Linear scan of first children; uid must not be null, since Equals is called on it.
        bool ret = false;
        for (int i = 0; i < AllBoxList.Count; i++)
        {
            if (AllBoxList[i].childCount == 0)   //childCount：判断游戏对象的个数(一个类似于文件夹里面的文件个数)
            {
                continue;
            }
            string id = AllBoxList[i].GetChild(0).GetComponent<BasicItem>().UUID;
            if (uid.Equals(id))
            {
                ret = true;
                break;
            }
        }
        return ret;
    }
    
    /// <summary>
    /// 添加自己的球球
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public bool addNewBall(int level)
    {
        bool ret = false;

        UpdateHand_MaxTime();
        // Fills the first empty slot in slot order; with no empty slot it returns false but still
        // schedules a save.
        for (int i = 0; i < AllBoxList.Count; i++)
        {
            if (AllBoxList[i].childCount == 0)   //childCount：判断游戏对象的个数(一个类似于文件夹里面的文件个数)
            {
                GameObject item = Instantiate(Resources.Load("Prefab/ItemPrefab/Item")) as GameObject;
                item.transform.SetParent(AllBoxList[i]);
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                // Every bought ball counts BuyNum down; when it drops below zero, a BuildLevelUp
                // reward for level + 1 at this slot opens and the counter is reset.
                BraleTecGetCostData.BuyNum--;
                if (BraleTecGetCostData.BuyNum < 0)
                {
                    object[] param = new object[3];
                    param[0] = commonRewardType.BuildLevelUp;
                    param[1] = level + 1;
                    param[2] = i;
                    UIMgr.ins.ShowUI(GameUIType.commonReward, param);
                    BraleTecGetCostData.SetMaxBuyNum();
                }
                PlayBuildLight(i);
                item.GetComponent<ItemBall>().InitForSynthesis(i, level, false);
                ret = true;
                break;
            }
        }

        Invoke("SaveSynthesisBoxID", 0.05f);

        return ret;
    }

    //保存合成背包里的球
    private void SaveSynthesisBoxID()
    {
        // Rebuilds the whole saved list from each slot's first child's BasicItem.level, with 0 for
        // empty slots, and replaces the stored list.
        List<int> tempAllLevel = new List<int>();
        for (int i = 0; i < AllBoxList.Count; i++)
        {
            if (AllBoxList[i].childCount == 0)
            {
                tempAllLevel.Add(0);
            }
            else
            {
                int level = AllBoxList[i].GetChild(0).GetComponent<BasicItem>().level;
                tempAllLevel.Add(level);
            }
        }
        BraleTecBasicData.SynthesisBox = tempAllLevel;
    }

    public bool addNewItem()
    {

        bool ret = false;

        int aliveQiPanCashCount = 0;
        int aliveQiPanCash_White = 0;
        // Cash pieces spawn only once the record level reaches 3.
        if (BraleTecBasicData.HighestLevel < 3)
        {
            return false;
        }
        // Counts pieces from the saved SynthesisBox, not from the live slots, so the count is only
        // as fresh as the last save.
        for (int i = 0; i < BraleTecBasicData.SynthesisBox.Count; i++)
        {
            int getLevel = BraleTecBasicData.SynthesisBox[i];

            if (getLevel < 0)
            {
                aliveQiPanCashCount++;
                if (getLevel == -1)
                {
                    aliveQiPanCash_White++;
                }
            }
        }
        if (aliveQiPanCashCount >= BraleTecBasicData.MaxQiPanCashBox)
        {
            return ret;
        }
        int QC_Type = 0;
        // Two or more saved -1 pieces switch the request to the other type passed to
        // OpenQiPanType; a returned ID of 0 means no spawn.
        if (aliveQiPanCash_White >= 2)
        {
            QC_Type = 1;
        }

        int getcashId = BraleTecGetCostData.OpenQiPanType(QC_Type != 0);
        if (getcashId == 0)
        {
            return ret;
        }


        // The piece goes into the first empty slot; a full board places nothing and returns false.
        for (int i = 0; i < AllBoxList.Count; i++)
        {
            if (AllBoxList[i].childCount == 0)
            {
                GameObject item = Instantiate(Resources.Load("Prefab/ItemPrefab/ChessPieceCashItem")) as GameObject;
                item.transform.SetParent(AllBoxList[i]);
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
                item.GetComponent<ChessPieceCashItem>().Init(i, getcashId);
                ret = true;
                break;
            }
        }

        Invoke("SaveSynthesisBoxID", 0.05f);

        return ret;
    }

    public void DelItem(int boxID)
    {
        if (AllBoxList[boxID].childCount > 0)
        {
            Destroy(AllBoxList[boxID].GetChild(0).gameObject);
        }

        Invoke("SaveSynthesisBoxID", 0.05f);
    }

    //隐藏所有球
    public void HideAllBall(object[] args)
    {
        // Each piece gets the kept box ID and decides for itself whether to stay visible.
        int boxKeepID = int.Parse(args[0].ToString());
        for (int i = 0; i < AllBoxList.Count; i++)
        {
            if (AllBoxList[i].childCount > 0)
            {
                AllBoxList[i].GetChild(0).GetComponent<BasicItem>().Hide(boxKeepID);
            }
        }
    }

    //显示所有球
    public void ShowAllBall(object[] args)
    {
        for (int i = 0; i < AllBoxList.Count; i++)
        {
            if (AllBoxList[i].childCount > 0)
            {
                AllBoxList[i].GetChild(0).GetComponent<BasicItem>().Show();
            }
        }
    }

    //创建出小球播放小动画
    public void PlayBuildLight(int boxID)
    {
        // The build sound plays even when no build effect is assigned.
        SoundMgr.ins.PlaySound("build");
        if (BuildLight_DragonBones != null)
        {
            BuildLight_DragonBones.transform.position = AllBoxList[boxID].transform.position;
            if (!BuildLight_DragonBones.gameObject.activeSelf)
            {
                BuildLight_DragonBones.gameObject.SetActive(true);
            }
            // Moves the effect to the slot, activates it once, and plays its animation a single
            // time.
            BuildLight_DragonBones.animation.Play("newAnimation", 1);
        }
    }

    //合成球的灯光
    public void PlaySynthesisLight(int boxID)
    {
        if (SynthesisLight != null)
        {
            SynthesisLight.transform.position = AllBoxList[boxID].transform.position;
            // Turning the object off and on restarts the Animator from its default state, so a new
            // merge replays the light from the start.
            SynthesisLight.Update(0f);
            SynthesisLight.gameObject.SetActive(false);
            SynthesisLight.gameObject.SetActive(true);
        }
    }

    //播放合成球特效
    private void PlaySynthesisAni(Vector3 pos, int boxId, int ballLevel)
    {
        // The parent is created on first use under this object and holds every merge effect.
        if (SynthesisAni_Parent == null)
        {
            SynthesisAni_Parent = new GameObject();
            SynthesisAni_Parent.transform.SetParent(this.transform);
            SynthesisAni_Parent.name = "SynthesisAni_Parent";
            SynthesisAni_Parent.transform.localScale = Vector3.one;
        }
        GameObject tmpObj = Instantiate(Resources.Load("Prefab/ItemPrefab/SynthesisAni")) as GameObject;
        tmpObj.transform.SetParent(SynthesisAni_Parent.transform);
        tmpObj.transform.position = pos;
        tmpObj.transform.localScale = Vector3.one;
        // Each merge instantiates a new effect, which receives the target box and the pre-merge
        // level.
        tmpObj.GetComponent<SynthesisAni>().PlayAni(boxId, ballLevel);
    }

    //升级-小球：个体升级
    public void UpdateSynthesisMap_allLevel_Item(int minLevel)
    {
        // Sets every ItemBall to minLevel, raising or lowering it; children without ItemBall, such
        // as cash pieces, are skipped.
        for (int i = 0; i < AllBoxList.Count; i++)
        {
            ItemBall item;
            if (AllBoxList[i].childCount > 0 && AllBoxList[i].GetChild(0).TryGetComponent<ItemBall>(out item))
            {
                item.InitForSynthesis(i, minLevel, false);
            }
        }
        Invoke("SaveSynthesisBoxID", 0.05f);
    }
}
