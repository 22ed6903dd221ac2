using UnityEngine;

namespace engine.helpers
{
    public static class Vector3Extension
    {
        /// <summary>
        /// The distance on the ground (XZ), height left out.
        /// </summary>
        public static float GetFlatDistance(this Vector3 a, Vector3 b)
        {
            return Mathf.Sqrt(a.GetFlatDistanceSqr(b));
        }

        public static float GetFlatDistanceSqr(this Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x;
            float dz = a.z - b.z;
            return dx * dx + dz * dz;
        }
    }
}
