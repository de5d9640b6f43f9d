using UnityEngine;
using UnityEngine.UI;
using DragonBones;
public class PlayMgr : MonoBehaviour
{
    public Text lbAllScore;
    private void Awake()
    {
    }
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        lbAllScore.text = "" + BraleTecBasicData.NowScore;
    }
}
