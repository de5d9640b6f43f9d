/*
 * Raises the ShootBall event with an empty one-slot argument array whenever its private ShootBall
 * method is invoked.
 */
using UnityEngine;

/// <summary>
/// 发射小球Door
/// </summary>
public class ShootDoor : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    void ShootBall()
    {
        object[] args = new object[1];
        GameEventConter.Instance.ExecuteEvent(GMEventType.ShootBall, args);
    }
   
}
