using UnityEngine;
using DragonBones;
public class XuanZhuangItem : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, 0, -5);

    }
}
