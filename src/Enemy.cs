/*
 * Runs one block that balls wear down. Init gives it a random Score scaled by the highest level.
 * Each ball hit, through delNum, lowers the Score, adds score and ball rewards, and plays hit
 * effects. Update shows the Score every frame and plays the spawn animation once per enable. When
 * the Score drops below 1, Update starts a single removal: the block is hidden, becomes passable
 * and is destroyed a second later. Its parent EnemyBox is then told to rebuild.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{

    float WaitTime = 0.5f;
    float MaxWaitTime = 0.2f;
    bool isMouseDown;
    public int Score;

    public Text lbNumber;
    public Image BG;
    public Animator myAni;
    public UnityArmatureComponent dragonBones; //随机的动画
    public UnityArmatureComponent GoldDragonBones;//受击的动画
    public UnityArmatureComponent startDragonBones;//生成时的动画

    bool IsPlayDragonBonesAni = false;//控制只播放一次
    public UnityEngine.Transform newsParent;
    bool isLift = true;

    int boxID = -111;

    void Start()
    {
        if (dragonBones != null)
            dragonBones.gameObject.SetActive(false);

        if (GoldDragonBones != null)
            GoldDragonBones.gameObject.SetActive(false);

        if (startDragonBones != null)
            startDragonBones.gameObject.SetActive(false);

    }

    private void OnEnable()
    {
        IsPlayDragonBonesAni = false;
    }


    public void Init()
    {
        // The multiplier is 5 to 10, so HighestLevel 4 gives a Score from 20 to 40.
        Score = BraleTecBasicData.HighestLevel * Random.Range(5, 11);
        // Pops the background in from scale 0 to 1 over 0.1 s.
        BG.transform.localScale = Vector3.zero;
        iTween.ScaleTo(BG.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.1f, "easetype", iTween.EaseType.linear));
        isLift = true;
    }

    public void delNum(int id, int num, int reward)
    {
        myAni.SetTrigger("hit");
        this.GetComponent<Animator>().SetTrigger("hit");
        // The Score cannot go below 0: Score 7 hit by num 3 leaves 4, and hit by num 10 leaves 0.
        // The reward is added in both cases.
        if (Score > num)
        {
            Score -= num;
            addReward(id, reward);
        }
        else//所剩的数量小于传入的数量
        {
            Score = 0;
            addReward(id, reward);
        }
        if (GoldDragonBones != null)
        {
            SoundMgr.ins.PlaySound("hit");
            // Turning the object off and on again restarts the hit effect on every hit.
            GoldDragonBones.gameObject.SetActive(false);
            GoldDragonBones.gameObject.SetActive(true);
            GoldDragonBones.animation.Play("newAnimation", 1);
        }
    }

    void addReward(int id, int reward)
    {
        // The ball reward is a new random 1 to 5, separate from the reward the ball passed in;
        // that one goes to NowScore.
        int ballReward = Random.Range(1, 6);
        BraleTecBasicData.NowScore += reward;
        BraleTecBasicData.AddBallReward(id, ballReward);
    }

    void Update()
    {
        lbNumber.text = "" + Score;

        // OnEnable clears the flag, so the spawn animation plays again each time the object is
        // enabled.
        if (startDragonBones != null && !IsPlayDragonBonesAni)
        {
            IsPlayDragonBonesAni = true;
            startDragonBones.gameObject.SetActive(true);
            startDragonBones.animation.Play("newAnimation", 1);
        }

        if (Score < 1)
        {
            // isLift lets the removal steps run only once; Init sets it back to true.
            if (!isLift)
                return;
            isLift = false;
            if (dragonBones != null)
            {
                dragonBones.gameObject.SetActive(true);
                dragonBones.animation.Play("newAnimation", 1);
                if (GoldDragonBones != null)
                    GoldDragonBones.gameObject.SetActive(false);
            }

            lbNumber.gameObject.SetActive(false);
            BG.gameObject.SetActive(false);
            // Balls pass through the dying block during the one-second delay.
            transform.GetComponent<Collider2D>().isTrigger = true;
            Invoke("destroyMySelf", 1.0f);
        }
    }
    void destroyMySelf()
    {
        BraleTecMissonData.AddMissonNum("消除方块");
        // The parent must carry an EnemyBox; EnemyBox.CreateEnemy sets that parent.
        transform.parent.GetComponent<EnemyBox>().StartIdle();
        Destroy(gameObject);
    }
}
