/*
 * Plain value structs grouping three vertical points of a box and the four corners of a clip
 * plane.
 */
using UnityEngine;

namespace Invector
{
    public struct BoxPoint
    {
        public Vector3 top;
        public Vector3 center;
        public Vector3 bottom;
    }

    public struct ClipPlanePoints
    {
        public Vector3 UpperLeft;
        public Vector3 UpperRight;
        public Vector3 LowerLeft;
        public Vector3 LowerRight;
    }
}
