/*
 * Raises the WaitBall event, which ShootBoxMgr handles by opening the door, whenever its private
 * WaitBall method is invoked.
 */
using UnityEngine;

/// <summary>
/// 发射门上面的小球箱
/// </summary>
public class ShootHead : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    void WaitBall()
    {
        object[] args = new object[1];
        GameEventConter.Instance.ExecuteEvent(GMEventType.WaitBall, args);
    }   
}
