/*
 * Runs the launcher's animations from game events. WaitBall opens the door and starts a timer;
 * StuffBall, or the timer passing three seconds, closes it. ShootBall plays the shot on the
 * Animator and, if present, on the DragonBones armature, which returns to its shousuo clip after
 * half a second.
 */
using UnityEngine;

/// <summary>
/// 发射器控制
/// </summary>
public class ShootBoxMgr : MonoBehaviour
{
    float idelTime = 0;    
    private float maxIdelTime = 3;
    private float OpenMaxTime = 3;
    public Animator ShootBoxAni;
    public Animator doorAni;
    public Transform ballBox;
    public DragonBones.UnityArmatureComponent dragonBones;
    

    void Awake()
    {
        // Registered in Awake, which Unity runs before any Start.
        GameEventConter.Instance.AddEvent(GMEventType.WaitBall, Wait);
        GameEventConter.Instance.AddEvent(GMEventType.StuffBall, stuffBall);
        GameEventConter.Instance.AddEvent(GMEventType.ShootBall, Shoot);
    }

    void OnDestroy()
    {
        GameEventConter.Instance.RemoveEvent(GMEventType.WaitBall, Wait);
        GameEventConter.Instance.RemoveEvent(GMEventType.StuffBall, stuffBall);
        GameEventConter.Instance.RemoveEvent(GMEventType.ShootBall, Shoot);
    }

    void Start ()
    {
        // Forces the Animator onto the first frame of compress_ShootBox right away instead of
        // waiting for the next frame.
        ShootBoxAni.StopPlayback();
        ShootBoxAni.Play("compress_ShootBox", 0, 0);
        ShootBoxAni.Update(0);

        if (dragonBones != null)
        {
            dragonBones.animation.Play("shousuo", 1);
        }
    }

    bool IsOpenTheDoor = false;
    float OpenTime = 0f;

    void Update ()
    {
        if(IsOpenTheDoor)
        {
            OpenTime += Time.deltaTime;
             if(OpenTime> OpenMaxTime)
            {
                stuffBall();
            }
        }
    }

    public void StartCountDownTime()
    {
        idelTime = maxIdelTime;
    }
    
    private void Wait(object[] args = null)
    {
        
        // The door animation opens only once PlayerGuide is above 1, but the close timer starts
        // either way.
        if(BraleTecBasicData.PlayerGuide>1)
        {  doorAni.SetBool("OpenTheDoor", true);
        }
        
        IsOpenTheDoor = true;
        OpenTime = 0;
    }

    private void stuffBall(object[] args = null)
    {
        doorAni.SetBool("OpenTheDoor", false);
        IsOpenTheDoor = false;
    }

    private void Shoot(object[] args)
    {
        ShootBoxAni.SetTrigger("Shoot");
        if (dragonBones != null)
        {
            dragonBones.animation.Play("fashe", 1);
            Invoke("InVokeShouSuo", 0.5f);
        }
    }

    void InVokeShouSuo()
    {
        if (dragonBones != null)
        {
            dragonBones.animation.Play("shousuo", 1);
        }
    }
}
