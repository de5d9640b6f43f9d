/*
 * Swings a launcher arrow back and forth every frame, and ShootForce turns the arrow's current
 * direction into a shot force.
 */
using UnityEngine;

public class NewShootBoxMgr : MonoBehaviour
{
    public static NewShootBoxMgr ins;

    public Transform Arrow;
    public Transform ArrowMouth;
    public Transform ArrowZone;
    public LineRenderer forceLine;
    private float rotionSpeed = -0.1f;

    float dot;

    float shootPower = 4;

    void Awake()
    {
        ins = this;
    }

    void Start()
    {

    }

    void Update()
    {
        rateArrow();
    }

    void rateArrow()
    {
        // A dot product below 0.8 means the arrow is about 37° from vertical, so the rotation
        // speed flips sign and the arrow swings back.
        dot = Vector3.Dot(Arrow.up, Vector3.up);
        if (dot < 0.8)
        {
            rotionSpeed = -rotionSpeed;
        }
        Arrow.Rotate(0, 0, rotionSpeed);
    }

    public Vector3 ShootForce()
    {
        // The direction runs from ArrowZone to ArrowMouth and is scaled by shootPower squared,
        // which gives a magnitude of 16.
        return (ArrowMouth.position - ArrowZone.position).normalized * shootPower * shootPower;
    }
}
