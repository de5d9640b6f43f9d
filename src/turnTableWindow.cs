/*
 * Weighted prize wheel. startTurn spends a free spin, or an ad spin after a rewarded video, and
 * calls OnStartClick. Update then runs a state machine: Start spins up until _waitTime, when
 * OnRandomClick picks a prize and angle. Prepared keeps spinning until _minTime. End eases onto
 * the target, pays through endToReward and fires OnFinish handlers. CurState must be None for a
 * new spin or for IsHideWindow to close.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class turnTableWindow : BaseUI
{
    public delegate void OnFinishCallback();

    public enum State
    {
        None,
        Start,
        Prepared,
        End
    }

    public Text lbTimes;
    public int velocity = 3000;
    private readonly float AcceleateTime = 1;
    private float _minTime = 3;
    public float _waitTime = 2;
    private State _state = State.None;
    private event OnFinishCallback OnFinish;
    /// <summary>
    /// Holds the name and num of the last drawn entry; endToReward reads it when the wheel stops.
    /// </summary>
    private turnTableData ChooseData = new turnTableData();


    public GameObject FreeTips;
    public GameObject ADTips;

    private float _endAngle;

    public Transform turnTable;

    private float _tmpAngle;
    private float _time;
    private float _factor;

    /// <summary>
    /// Handlers are added with +=, and Update clears the event after firing it, so each
    /// registration fires once on the next finished spin.
    /// </summary>
    public void SetOnFinishCallback(OnFinishCallback onFinish) { OnFinish += onFinish; }

    public State CurState
    {
        get { return _state; }
        private set { _state = value; }
    }

    public float EndAngle
    {
        get { return _endAngle; }
        set
        {
            // Normalises to a clockwise target two extra turns out: 90 stays 90 after % 360, then
            // -90 - 720 = -810.
            _endAngle = Mathf.Abs(value);
            _endAngle %= 360;
            _endAngle = -_endAngle - 720;
        }
    }

    private void Update()
    {
        if (CurState == State.None) return;

        _time += Time.deltaTime;

        if (CurState == State.Start && _time > _waitTime)
            OnRandomClick();

        //// Set speed factor
        if (CurState == State.End)
        {
            float speed = 2;
            // Each frame covers a deltaTime*2 fraction of the remaining gap, so the wheel slows as
            // it nears EndAngle.
            _tmpAngle = Mathf.Lerp(_tmpAngle, EndAngle, Time.deltaTime * speed);
            turnTable.rotation = Quaternion.Euler(0, 0, _tmpAngle);

            // The stop counts within 1 degree because the ease only closes part of the gap each
            // frame.
            if (1 >= Mathf.Abs(_tmpAngle - EndAngle))
            {
                CurState = State.None;
                changeTurnTable();
                endToReward();

                if (OnFinish != null)
                {
                    OnFinish();
                    OnFinish = null;
                }
            }
        }
        else
        {
            // Ramp-up with AcceleateTime 1: at _time 0.5 the wheel turns at half of velocity, and
            // from 1 second on at full velocity.
            _factor = _time / AcceleateTime;
            _factor = _factor > 1 ? 1 : _factor;
            turnTable.Rotate(Vector3.back, _factor * velocity * Time.deltaTime, Space.Self);
        }

        //// When time is over and wheel stops, calculate end angle.
        if (CurState == State.Prepared && _time > _minTime)
        {
            CurState = State.End;
            _tmpAngle = GetCurClockwiseAngle();
        }

    }

    private float GetCurClockwiseAngle()
    {
        // Maps eulerAngles.z into (-360, 0]: z 100 gives -260 % 360 = -260. The ease toward the
        // more negative EndAngle then keeps turning the way Rotate(Vector3.back) did.
        return -1 * (360 - turnTable.eulerAngles.z) % 360;
    }

    
    private void OnStartClick()
    {

        CurState = State.Start;

        changeTurnTable();
        // _time restarts so the wait, ramp-up and minimum-spin timers all count from this press.
        _time = 0;
        // Restart wheel rotating
    }

    private void OnStopClick()
    {
        CurState = State.Prepared;
    }

    #region OnRandomClick
    private void OnRandomClick()
    {

        float randomNum = 0;
        List<turnTableData> tureTableInfer = BraleTecTurnTableData.TurnTableList;

        for (int i = 0; i < tureTableInfer.Count; i++)
        {
            randomNum += tureTableInfer[i].weight;
        }

        // Draws a value in [0, total weight] and walks the cumulative sums. With weights 1 and 3
        // and a draw of 2.5, entry 0 (sum 1) is skipped and entry 1 (sum 4) is picked, giving 45
        // degrees. If no sum exceeds the draw, NeedAngle stays 0 and ChooseData keeps its previous
        // values.
        float num = UnityEngine.Random.Range(0, randomNum);

        randomNum = 0;
        int NeedAngle = 0;

        for (int i = 0; i < tureTableInfer.Count; i++)
        {
            randomNum += tureTableInfer[i].weight;

            if (randomNum > num)
            {
                NeedAngle = i * 45;
                ChooseData.name = tureTableInfer[i].name;
                ChooseData.num = tureTableInfer[i].num;
                break;
            }
        }

        EndAngle = NeedAngle;

        CurState = State.Prepared;
    }

    #endregion

    public void startTurn()
    {
        if (CurState != State.None)
        {
            return;
        }

        AsMgr.ins.statisticalYMEvents("zhuanpan_use", "1");

        // Free spins are used before ad spins; an ad spin is only deducted inside the video
        // callback.
        if (BraleTecTurnTableData.TurnTable_FreeCoin > 0)
        {
            //用免费
            BraleTecTurnTableData.TurnTable_FreeCoin--;
            BraleTecMissonData.AddMissonNum("转盘");
            OnStartClick();
            changeTurnTable();
            UpdateTips();
            GameEventConter.Instance.ExecuteEvent(GMEventType.UpdateBottomBox);
            AsMgr.ins.statisticalYMEvents("zhuanpan_use", "免费");
        }
        else if (BraleTecTurnTableData.TurnTable_ADCoin > 0)
        {
            //用视频
            if (AsMgr.ins)
            {
                AsMgr.ins.statisticalYMEvents("zhuanpan_use", "视频");
                AsMgr.ins.showVideoAd("视频转盘", new CallBack(
                    () =>
                    {
                        BraleTecTurnTableData.TurnTable_ADCoin--;
                        BraleTecMissonData.AddMissonNum("转盘");
                        OnStartClick();
                        changeTurnTable();
                        GameEventConter.Instance.ExecuteEvent(GMEventType.UpdateBottomBox);
                        AsMgr.ins.setTrackingEvent(CostType.TurnTable_Coin);
                        UpdateTips();

                    }
                    )
                    );
            }
        }
        else
        { //次数不够
            CanvasNewsMgr.ins.showNews("请明日再来!");
        }
    }

    private void UpdateTips()
    {
        bool isHasFree = BraleTecTurnTableData.TurnTable_FreeCoin > 0 ? true : false;
        FreeTips.SetActive(isHasFree);
        ADTips.SetActive(!isHasFree);
    }
    public void changeTurnTable()
    {
        lbTimes.text = "" + (BraleTecTurnTableData.TurnTable_ADCoin + BraleTecTurnTableData.TurnTable_FreeCoin);
    }



    private void endToReward()
    {
        // The prize type is chosen by a substring of the entry name. The first match opens GetCost
        // and adds a wallet record, the second opens AddLife and adds HP, and any other name pays
        // nothing here.
        if (ChooseData.name.IndexOf("红包") >= 0)
        {
            UIMgr.ins.ShowUI(GameUIType.GetCost, new object[] { ChooseData.num, CostType.TurnTable_Coin });

            braleTecWalletData.addWalletData("转盘奖励红包", ChooseData.num);
        }
        else if (ChooseData.name.IndexOf("体力") >= 0)
        {
            UIMgr.ins.ShowUI(GameUIType.AddLife, new object[] { ChooseData.num });
            BraleTecBasicData.PlayerHP += ChooseData.num;
        }


    }

    private int turnTableGold(int num)
    {
        return BraleTecBasicData.GoldOf((double)BraleTecBasicData.BasicGoldSize() * num);
    }

    public void IsHideWindow()
    {
        Debug.Log("@????_IsHideWindow___" + CurState);
        // Closing is refused while a spin is in progress.
        if (CurState != State.None)
        {
            return;
        }
        Hide();
    }

    protected override void OnShow(object[] param)
    {
        changeTurnTable();
        UpdateTips();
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
