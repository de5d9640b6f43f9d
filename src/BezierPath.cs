/*
 * Builds a Bezier curve of any degree from a list of anchor points, using Bernstein weights. The
 * curve is sampled at evenly spaced values of t, and z is always set to 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class BezierPath : MonoBehaviour
{
    private Vector3 endPos;

    public static List<Vector3> CreateBezierPoints(List<Vector3> anchorpoints, int pointsAmount)
    {
        List<Vector3> list = new List<Vector3>();
        for (int i = 0; i < pointsAmount; i++)
        {
            // t = i/(n-1), so the first and last samples match the first and last anchors; with 60
            // samples, t steps by 1/59.
            Vector3 point = MultiPointBezier(anchorpoints, (float)i / (pointsAmount - 1));
            list.Add(point);
        }
        return list;
    }


    private static UnityEngine.Vector3 MultiPointBezier(List<Vector3> points, float t)
    {
        int points_count = points.Count;

        float ex = 0;
        float ey = 0;

        for (int i = 0; i < points_count; i++)
        {
            Vector3 temppoint = points[i];

            // Adds each anchor weighted by C(n,i)(1-t)^(n-i)t^i, where n is the anchor count minus
            // 1. With three anchors at t = 0.5 the weights are 0.25, 0.5 and 0.25.
            ex += temppoint.x * Mathf.Pow(1 - t, points_count - 1 - i) * Mathf.Pow(t, i) * erxiangshi(points_count - 1, i);
            ey += temppoint.y * Mathf.Pow(1 - t, points_count - 1 - i) * Mathf.Pow(t, i) * erxiangshi(points_count - 1, i);
        }

        return new Vector3(ex, ey, 0);
    }

    /// <summary>
    /// Works out the binomial coefficient C(start,end) as a falling product divided by end!: C(2,1)
    /// = 2/1 = 2, and C(2,0) skips the loop and returns 1.
    /// </summary>
    static float erxiangshi(int start, int end)
    {
        float fen_1 = 1;
        float fen_2 = 1;

        while (end > 0)
        {
            fen_1 = fen_1 * start;
            fen_2 = fen_2 * end;
            start--;
            end--;
        }

        return fen_1 / fen_2;
    }

}
