/*
 * Flies this object from a start point to an end point along a randomly bowed curve and then
 * destroys it; one call to Mover does the positioning, the animation and the cleanup.
 */
using System.Collections.Generic;
using UnityEngine;

//  红包飞行动画

public class RedPackeffItem : MonoBehaviour
{
    bool isMove = false;
    void Start()
    {

    }

    void Update()
    {
    }

    public void Mover(Vector3 spos, Vector3 epos)
    {
        this.transform.position = spos;

        List<Vector3> p = new List<Vector3>();
        p.Add(spos);
        Vector3 cent = new Vector3((spos.x + epos.x) / 2, (spos.y + epos.y) / 2, 0);
        float num = 3f;
        // The control point sits 3 units below the midpoint and shifts sideways by up to 3, so
        // (0,0) to (4,2) bends through a point near (2±3, -2).
        cent = cent + new Vector3(Random.Range(-num, num), -num, 0);
        p.Add(cent);
        p.Add(epos);
        List<Vector3> path = BezierPath.CreateBezierPoints(p, 60);

        float time = 0.8f;
        iTween.MoveTo(gameObject, iTween.Hash("path", path.ToArray(), "time", time, "easetype", iTween.EaseType.linear));

        Invoke("DestroyMySelf", time + 0.05f);
    }

    void DestroyMySelf()
    {
        Destroy(gameObject);
    }
}
