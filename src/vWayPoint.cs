/*
 * A waypoint that returns the position of one of its sub-points and falls back to its own
 * position.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class vWaypoint : vPoint
{
    public List<vPoint> subPoints;
    public bool randomPatrolPoint;
    public SphereCollider sphereCollider;

    static System.Random random = new System.Random();

    public Vector3 GetRandomSubPoint()
    {
        // Next excludes its upper bound; with an empty list Next(0, 0) returns 0, which
        // GetSubPoint turns into the fallback position.
        int index = random.Next(0, subPoints.Count);
        return GetSubPoint(index);
    }

    public Vector3 GetSubPoint(int index)
    {
        if (subPoints != null && subPoints.Count > 0 && index < subPoints.Count)
            return subPoints[index].position;
        else
            return transform.position;
    }
}
