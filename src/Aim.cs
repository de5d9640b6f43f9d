using UnityEngine;

public class Aim : MonoBehaviour
{

    public BallState state = BallState.Ready;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
