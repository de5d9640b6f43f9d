/*
 * The merge animation view. PlayAni stores the box and ball level and shows that level's sprite on
 * both halves; PlayAniOver then raises SynthesisAni with the box id and the next level.
 */
using UnityEngine;
using UnityEngine.UI;

public class SynthesisAni : MonoBehaviour
{
    int boxID = 0;
    int level = 0;
    public Image leftImage;
    public Image rightImage;
    void Start()
    {
        
    }

    void Update()
    {

    }

    public void PlayAni(int _boxID, int ballLevel)
    {
        level = ballLevel;
        boxID = _boxID;
        // The sprite name is the level number, so level 3 loads Texture/3 from Resources.
        leftImage.sprite = Resources.Load("Texture/" + ballLevel, typeof(Sprite)) as Sprite;
        rightImage.sprite = Resources.Load("Texture/" + ballLevel, typeof(Sprite)) as Sprite;
    }

    //播放结束
    public void PlayAniOver()
    {
        object[] args = new object[3];
        args[0] = boxID;
        args[1] = level + 1;
        args[2] = 1;
        GameEventConter.Instance.ExecuteEvent(GMEventType.SynthesisAni, args);
    }
}
