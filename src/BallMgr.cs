/*
 * Acts as the singleton that creates and tracks balls. On Start it creates one ball for each level
 * in BraleTecBallData.BallList. AddBall loads the ball prefab, initialises it, takes the next
 * start point in turn, and either places the ball there or flies it in from a given position.
 * Balls are kept in waitBall, sorted by idleTime after a short delay. A tip is shown after a
 * 5-second delay when no ball sits under AllBallParent.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallMgr : MonoBehaviour
{

    public static BallMgr ins;
    /// <summary>
    /// Cycles through startPoint in turn; with three points, successive balls use 0, 1, 2, 0 and so
    /// on.
    /// </summary>
    int startPointid = 0;
    public List<Transform> startPoint;//候补方块起始点
    /// <summary>
    /// Another name for AllBallParent.
    /// </summary>
    public Transform BallMgr_Parent     //方块游戏父类
    {
        get
        {
            return AllBallParent;
        }
    }
    /// <summary>
    /// New balls start under AllBallParent_Top and move to AllBallParent once hideTrailRenderer
    /// runs.
    /// </summary>
    public Transform AllBallParent, AllBallParent_Top;//所有方块的父类

    public GameObject NullBallTips;  //没有方块空间提示

    void Awake()
    {
        ins = this;
    }

    // Use this for initialization
    void Start()
    {
        init();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void init()
    {
        List<int> allBallIdList = BraleTecBallData.BallList;

        for (int i = 0; i < allBallIdList.Count; i++)
        {
            // An empty uid and a zero position place each restored ball straight at a start point,
            // with no flight.
            AddBall(allBallIdList[i], "", Vector3.zero);
        }

        NullBallTips.SetActive(false);
        Invoke_switchNullBallTips();
    }

    public void AddBall(int level, string uid, Vector3 spos)
    {
        GameObject OB = GameObject.Instantiate(Resources.Load("Prefab/BallPrefab/Ball"), Vector3.zero, Quaternion.identity) as GameObject;

        OB.transform.SetParent(AllBallParent_Top);
        OB.GetComponent<Ball>().Init(level, uid);
        Vector3 ssp = startPoint[startPointid].transform.position;
        startPointid++;
        if (startPointid >= startPoint.Count)
        {
            startPointid = 0;
        }

        // Vector3.zero marks "no flight", so a real starting position at the world origin would
        // also skip the animation.
        if (spos == Vector3.zero)
        {
            OB.transform.position = ssp;
            OB.GetComponent<Ball>().hideTrailRenderer();
            OB.transform.localScale = Vector3.one;
        }
        else
        {
            OB.GetComponent<Ball>().flyToStartPoint(spos, ssp);  //飞行动画 使用itween
        }

        waitBall.Add(OB.GetComponent<Ball>());
        Invoke("SwitchBallList", 0.05f);
        switchNullBallTips();
    }

    /// <summary>
    /// Each call cancels the pending check and starts the 5-second wait again.
    /// </summary>
    public void Invoke_switchNullBallTips()
    {
        CancelInvoke("switchNullBallTips");
        Invoke("switchNullBallTips", 5);
    }
    void switchNullBallTips()
    {
        if (BraleTecBasicData.PlayerGuide > 4)
        {
            // Balls still in flight sit under AllBallParent_Top and are not counted here.
            bool isClear = AllBallParent.childCount <= 0;
            NullBallTips.SetActive(isClear);
            if (isClear)
            {
                playNullBallTipsSound();
            }
            else
            {
                CancelInvoke("playNullBallTipsSound");
            }
        }
        else
            NullBallTips.SetActive(false);
    }
    /// <summary>
    /// Schedules itself again every 8 seconds; switchNullBallTips cancels this once balls are
    /// present.
    /// </summary>
    void playNullBallTipsSound()
    {
        Invoke("playNullBallTipsSound", 8);
    }


    public List<Ball> waitBall = new List<Ball>();
    public void RecoveryBall(Ball oldBall)
    {
        waitBall.Add(oldBall);
        Invoke("SwitchBallList", 0.05f);
    }

    void SwitchBallList()
    {
        // Drops entries whose balls were destroyed; Unity reports those as null.
        waitBall.RemoveAll(n => n == null);
        waitBall.Sort((Ball x, Ball y) =>
        {
            return x.idleTime.CompareTo(y.idleTime);
        });
    }

    /// <summary>
    /// Removes only the first ball whose UUID matches, then re-sorts at once.
    /// </summary>
    public void ShootBall(string uid)
    {
        for (int i = 0; i < waitBall.Count; i++)
        {
            if (waitBall[i].UUID == uid)
            {
                waitBall.RemoveAt(i);
                break;
            }
        }
        SwitchBallList();
    }

    /// <summary>
    /// 检查游戏中的方块是否存在
    /// </summary>
    void checkedUUID()
    {
        // Copies the children into a list first, then destroys each one whose UUID
        // SynthesisMgr.ins.CheckUUID rejects.
        List<Transform> tempList = new List<Transform>();
        foreach (Transform obj in AllBallParent)
        {
            tempList.Add(obj);
        }
        for (int i = 0; i < tempList.Count; i++)
        {
            if (!SynthesisMgr.ins.CheckUUID(tempList[i].GetComponent<Ball>().UUID))
            {
                Destroy(tempList[i].gameObject);
            }
        }
    }
}
