using UnityEngine;

namespace engine.helpers
{
    public static class MathUtility
    {
        /// <summary>
        /// The point's projection on the plane through p1, p2 and p3.
        /// </summary>
        public static Vector3 GetProjectionOnPlane(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 point)
        {
            Vector3 normal = Vector3.Cross(p2 - p1, p3 - p1).normalized;
            return point - Vector3.Dot(point - p1, normal) * normal;
        }
    }
}
