/*
 * Catches objects tagged Ball that enter its trigger, reparents them under itself and raises the
 * ShootBall event.
 */
using UnityEngine;

/// <summary>
/// 发射小球Box
/// </summary>
public class ShootBallBox : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Ball")
        {
            collision.transform.SetParent(transform);
            ShootBall();
        }
    }

    void ShootBall()
    {
        // The event carries a one-slot array with nothing in it.
        object[] args = new object[1];        
        GameEventConter.Instance.ExecuteEvent(GMEventType.ShootBall, args);
    }
}
