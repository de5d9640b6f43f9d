/*
 * Base for game elements: a box id, a level and a uuid exposed read-only as UUID, plus empty Hide
 * and Show methods to override.
 */
using UnityEngine;

//基础元素类

public class BasicItem : MonoBehaviour
{
    public int boxID = 0;
    public int level;
    public string uuid;
    public string UUID
    {
        get { return uuid; }
    }
    public virtual void Hide(int _level) {}
    public virtual void Show() {}
}
