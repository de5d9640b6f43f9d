// 替身: iTween (Unity 的补间动画插件)。
// 只有脚本用到的: Hash, MoveTo (position 或 path, time, easetype, islocal, looptype), ScaleTo (scale, time), Stop。
// 补间是挂在目标物体上的组件, 每帧按 Time.deltaTime 推进, 走完就把自己销毁 (循环的除外)。
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves or scales a GameObject by adding this component, which advances by Time.deltaTime each
/// frame along a point path and destroys itself at the end unless it loops. Only linear and spring
/// easing and the none and loop loop types exist here, and easing defaults to linear, unlike
/// iTween, which has many more types and defaults to easeOutExpo.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear, spring }
    public enum LoopType { none, loop }

    bool isScale;          //缩放 还是 移动
    bool isLocal;          //移动 localPosition
    Vector3[] points;      //起点在前, 沿折线走
    float time = 1;
    float elapsed = 0;
    EaseType easeType = EaseType.linear;
    LoopType loopType = LoopType.none;
    bool stopped = false;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        bool local = args.Contains("islocal") && (bool)args["islocal"];
        Vector3 from = local ? target.transform.localPosition : target.transform.position;
        Vector3[] path = args.Contains("path") ? (Vector3[])args["path"] : new Vector3[] { from, (Vector3)args["position"] };
        Launch(target, false, local, path, args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, true, false, new Vector3[] { target.transform.localScale, (Vector3)args["scale"] }, args);
    }

    //去掉物体上的全部补间
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.stopped = true;
            Destroy(tween);
        }
    }

    static void Launch(GameObject target, bool scale, bool local, Vector3[] path, Hashtable args)
    {
        //同一物体上同类的旧补间让给新的
        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (old.isScale == scale)
            {
                old.stopped = true;
                Destroy(old);
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.isScale = scale;
        tween.isLocal = local;
        tween.points = path;
        if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
        if (args.Contains("easetype")) tween.easeType = (EaseType)args["easetype"];
        if (args.Contains("looptype")) tween.loopType = (LoopType)args["looptype"];
    }

    void Update()
    {
        if (stopped)
        {
            return;
        }
        elapsed += Time.deltaTime;
        float p = time > 0 ? Math.Min(elapsed / time, 1f) : 1f;
        Vector3 v = PointAt(Ease(p));
        if (isScale) transform.localScale = v;
        else if (isLocal) transform.localPosition = v;
        else transform.position = v;

        if (p >= 1)
        {
            if (loopType == LoopType.loop)
            {
                elapsed = 0; //回到起点重来
            }
            else
            {
                stopped = true;
                Destroy(this);
            }
        }
    }

    float Ease(float p)
    {
        if (easeType == EaseType.spring)
        {
            //冲过头再弹回
            return (float)(1 - Math.Cos(p * Math.PI * 2.5) * (1 - p) * (1 - p));
        }
        return p;
    }

    //按比例在折线上取点, 比例超过 1 时沿最后一段冲出去
    Vector3 PointAt(float f)
    {
        float s = f * (points.Length - 1);
        int i = Math.Max(0, Math.Min((int)s, points.Length - 2));
        return points[i] + (points[i + 1] - points[i]) * (s - i);
    }
}
