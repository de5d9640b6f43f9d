/*
 * Runs a single launched ball from spawn to removal. Init makes the ball non-physical: it is a
 * trigger, has no gravity, has its trail on and has a zero-bounce copy of its physics material.
 * The ball is then either placed at once or flown along a Bezier curve, and hideTrailRenderer
 * turns it into a physical ball in the Ready state under BallMgr.ins.AllBallParent. A Ready ball
 * touching the "Zone" trigger is moved to the arrow and shot, which switches it to Battle. In
 * Battle, hits on enemies wear down their Score, tagged pickup zones grant coins or HP, and any
 * pickup zone or the "Finish" object ends the ball through DestroyMySelf.
 */
using DragonBones;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ball : MonoBehaviour
{
    public Image imgItem;
    public int level = 1;
    public int num = 1;
    /// <summary>
    /// BallMgr sorts its waiting list by this value in ascending order; the shown code never
    /// changes it.
    /// </summary>
    public float idleTime = 3;  //囤球时间
    /// <summary>
    /// Holds the time of continuous contact with an Enemy, counted in OnCollisionStay2D; any
    /// collision exit resets it to zero.
    /// </summary>
    float timer;
    float idleMaxTime = 1.0f;
    float WaitTime = 0.5f;  //撞击停留时间
    public BallState state = BallState.Ready;

    /// <summary>
    /// Set only by Init. BallMgr.ShootBall finds a ball in its waiting list by this value, and
    /// balls restored by BallMgr.init get an empty string here.
    /// </summary>
    private string uuid;
    public string UUID
    {
        get
        {
            return uuid;
        }
    }

    private bool isInit;

    void Awake()
    {
        BuildUI();
    }
    void Start()
    {
    }

    void BuildUI()
    {
        // Runs in Awake, so imgItem is already set when BallMgr.AddBall calls Init right after
        // Instantiate.
        imgItem = transform.Find("ImgItem").GetComponent<Image>();
    }

    /// <summary>
    /// Sum of the random rewards from this ball's enemy hits; DestroyMySelf shows it once and
    /// clears it.
    /// </summary>
    int AllReward;
    public void Init(int _level, string uid)
    {
        level = _level;
        // num starts equal to the level and is the amount taken off an enemy's Score on each hit.
        num = _level;
        uuid = uid;
        isInit = false;

        // The sprite is chosen by level number, so level 3 loads "Texture/3".
        imgItem.sprite = Resources.Load("Texture/" + level, typeof(Sprite)) as Sprite;
        state = BallState.idle;
        imgItem.transform.GetComponent<TrailRenderer>().enabled = true;
        // Trigger mode and zero gravity keep the ball out of physics during placement or flight;
        // hideTrailRenderer switches both back.
        GetComponent<Collider2D>().isTrigger = true;
        GetComponent<Rigidbody2D>().gravityScale = 0;
        //每个球用自己的材质, 改弹性不影响别的球
        transform.GetComponent<Collider2D>().sharedMaterial = Instantiate(transform.GetComponent<Collider2D>().sharedMaterial);
        // Stays 0 until the ball enters the Zone, where it is raised to 0.8; this works on the
        // ball's own copy, so other balls are not affected.
        transform.GetComponent<Collider2D>().sharedMaterial.bounciness = 0;
    }

    //飞行动画
    public void flyToStartPoint(Vector3 spos, Vector3 epos)
    {
        transform.position = spos;
        List<Vector3> listPoints = new List<Vector3>();
        listPoints.Add(spos);
        // The control point starts at the midpoint of the two ends and is then moved randomly
        // along x within ±3 and 3 units down. For example, ends (0,0) and (4,2) give the midpoint
        // (2,1) and a control point (2±3, -2).
        Vector3 mpos = new Vector3((spos.x + epos.x) / 2, (spos.y + epos.y) / 2, 0);
        float MinV = 3f;
        mpos = mpos + new Vector3(Random.Range(-MinV, MinV), -MinV, 0);
        listPoints.Add(mpos);
        listPoints.Add(epos);
        // With three anchors this makes a quadratic curve sampled at 60 points, from spos to epos.
        List<Vector3> listPath = BezierPath.CreateBezierPoints(listPoints, 60);

        // The ball starts at 2.1 times its size and shrinks to 1 over the same 0.8 s as the move.
        transform.localScale = Vector3.one * 2.1f;
        float ftime = 0.8f;
        iTween.MoveTo(this.gameObject, iTween.Hash("path", listPath.ToArray(), "time", ftime, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.one, "time", ftime, "easetype", iTween.EaseType.linear));
        // Fires 0.81 s later, just after both tweens end, so physics is only turned on once the
        // ball has landed.
        Invoke("hideTrailRenderer", ftime + 0.01f);
    }
    /// <summary>
    /// Finishes placement on both spawn paths; BallMgr.AddBall calls it directly when there is no
    /// flight.
    /// </summary>
    public void hideTrailRenderer()
    {
        isInit = true;
        GetComponent<Collider2D>().isTrigger = false;
        GetComponent<Rigidbody2D>().gravityScale = 1;
        transform.SetParent(BallMgr.ins.AllBallParent);
        imgItem.transform.GetComponent<TrailRenderer>().enabled = false;
        state = BallState.Ready;

        // Only at guide step 4. The step is advanced inside the coroutine after its 0.3 s delay.
        if (BraleTecBasicData.PlayerGuide == 4)
        {
            StartCoroutine(ShowNewPlayMask());
        }
    }

    IEnumerator ShowNewPlayMask()
    {
        yield return new WaitForSeconds(0.3f);
        BraleTecBasicData.PlayerGuide++;
        NewplayerMaskMgr._Ins.showCircleMask(3, false, false, 0.3f);
        yield return new WaitForSeconds(2.5f);
        NewplayerMaskMgr._Ins.closeMask();
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Pickup zones only act on a ball that has been launched.
        if (state == BallState.Battle)
        {
            if (collision.gameObject.tag == "RewardScore")//红包  	--------------
            {
                // When another UI is open, no reward window is shown and RedBoxNum is left
                // unchanged, but the ball is still removed below.
                if (!UIMgr.ins.IsAnyUIOpen())
                {
                    object[] param = new object[2];
                    // While RedBoxNum is positive, the smaller interstitial-type reward is
                    // offered, otherwise the larger video-type one. For example, RedBoxNum 1 gives
                    // the small reward and drops to 0; the next hit gives the big reward, drops to
                    // -1 and resets through SetMaxRedBoxNum.
                    if (BraleTecGetCostData.RedBoxNum > 0)
                    {
                        param[0] = BraleTecBasicData.GetAddCoin(adType.Interstitial);
                        param[1] = CostType.rewardZone_Min;
                    }
                    else
                    {
                        param[0] = BraleTecBasicData.GetAddCoin(adType.Video);
                        param[1] = CostType.rewardZone_Big;
                    }

                    UIMgr.ins.ShowUI(GameUIType.GetCost, param);

                    BraleTecGetCostData.RedBoxNum--;
                    if (BraleTecGetCostData.RedBoxNum < 0)
                    {
                        BraleTecGetCostData.SetMaxRedBoxNum();
                    }
                    collision.GetComponent<RedBox>().ShowEffect();
                }
                GetComponent<Rigidbody2D>().velocity *= 0;
                DestroyMySelf();
            }
            else if (collision.gameObject.tag == "MiniGold")  //补体区    --------------
            {
                //单位体力
                BraleTecBasicData.PlayerHP += BraleTecBasicData.GetAddHP(CostType.miniGoldZone);
                collision.GetComponent<RedBox>().ShowEffect();
                GetComponent<Rigidbody2D>().velocity *= 0;
                DestroyMySelf();
            }
            else if (collision.gameObject.tag == "MiddleGold")  //补体区    --------------
            {
                //单位体力
                BraleTecBasicData.PlayerHP += BraleTecBasicData.GetAddHP(CostType.middleGoldZone);
                collision.GetComponent<RedBox>().ShowEffect();

                GetComponent<Rigidbody2D>().velocity *= 0;
                DestroyMySelf();
            }
            else if (collision.gameObject.tag == "BigGold")  //补体区    --------------
            {
                //单位体力
                BraleTecBasicData.PlayerHP += BraleTecBasicData.GetAddHP(CostType.bigGoldZone);
                collision.GetComponent<RedBox>().ShowEffect();
                GetComponent<Rigidbody2D>().velocity *= 0;
                DestroyMySelf();
            }
            else if (collision.gameObject.tag == "Null")  //毁灭死神区    --------------
            {
                DestroyMySelf();
            }
        }

        // A resting ball reaching the launch zone is teleported to the arrow with zero velocity
        // before it is shot, so leftover motion does not add to the shot.
        if (state == BallState.Ready && collision.gameObject.tag == "Zone")
        {
            transform.GetComponent<Collider2D>().sharedMaterial.bounciness = 0.8f;
            transform.position = NewShootBoxMgr.ins.ArrowZone.position;
            GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            Shoot(NewShootBoxMgr.ins.ShootForce());
        }
    }

    /// <summary>
    /// Sets the velocity directly instead of adding a force, so the result does not depend on mass.
    /// </summary>
    public void Shoot(Vector3 force)
    {

        GetComponent<Rigidbody2D>().velocity = force;
        state = BallState.Battle;
        imgItem.transform.GetComponent<TrailRenderer>().enabled = true;
    }

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Zone")
        {
            // BallMgr_Parent returns AllBallParent, so the ball stays among the balls that
            // switchNullBallTips counts.
            transform.SetParent(BallMgr.ins.BallMgr_Parent);
            state = BallState.Battle;
            imgItem.transform.GetComponent<TrailRenderer>().enabled = true;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (state == BallState.Battle)
        {
            // Any Battle collision turns gravity back on.
            GetComponent<Rigidbody2D>().gravityScale = 1;

            if (collision.gameObject.tag == "Enemy")
            {
                // Random.Range with ints excludes the maximum, so the reward is 1 to 5.
                int reward = Random.Range(1, 6);
                AllReward += reward;
                // level and num are equal after Init, so a level-3 ball takes 3 off the enemy's
                // Score.
                collision.transform.GetComponent<Enemy>().delNum(level, num, reward);
            }

            // Hitting the Finish object stops the ball, turns off its trail and removes it.
            if (state == BallState.Battle && collision.gameObject.tag == "Finish")
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                imgItem.transform.GetComponent<TrailRenderer>().enabled = false;

                DestroyMySelf();
            }
        }

    }

    /// <summary>
    /// Frees a ball stuck against an enemy. Once contact has lasted longer than WaitTime (0.5 s),
    /// every following stay callback pushes the ball with a force of 0.5 along its own up, down,
    /// right or left axis, picked at random. The timer is not reset after a push, so the pushes go
    /// on until contact ends.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
            timer += Time.deltaTime;
            float addV = 0.5f;
            if (timer > WaitTime)
            {
                int dir = Random.Range(0, 4);
                switch (dir)
                {
                    case 0:
                        // ball.transform.up, 如果方块的上方是 两边的 左上到右上,有可能卡住
                        GetComponent<Rigidbody2D>().AddForce(transform.up * addV);
                        break;
                    case 1:
                        // 方块的上方是 两边的 左下到右下，有可能卡住
                        GetComponent<Rigidbody2D>().AddForce(-transform.up * addV);
                        break;
                    case 2:
                        //方块的右面是两边的 右上到右下，有可能卡住
                        GetComponent<Rigidbody2D>().AddForce(transform.right * addV);
                        break;
                    case 3:
                        // 方块的右面是两边的 左上到左下，有可能卡住
                        GetComponent<Rigidbody2D>().AddForce(-transform.right * addV);
                        break;
                }
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        // Runs on leaving any collider, not only enemies.
        timer = 0;
    }
    /// <summary>
    /// Reports the level to BraleTecBallData.DelBall, shows the accumulated reward once, restarts
    /// the 5-second check for the empty-field tip and then destroys the object.
    /// </summary>
    void DestroyMySelf()
    {
        BraleTecBallData.DelBall(level);
        if (AllReward != 0)
        {
            CanvasNewsMgr.ins.showBallReward(level, AllReward);
            AllReward = 0;
        }

        BallMgr.ins.Invoke_switchNullBallTips();
        Destroy(gameObject);
    }
}
