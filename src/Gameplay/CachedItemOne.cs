using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Angle helpers for aiming in a frame given by a forward and an up axis: pitch is the turn
    /// about the frame's right axis (positive looks down, as Unity's Euler x), yaw the turn about
    /// its up axis (positive turns right), both in degrees.
    /// </summary>
    public static class CachedItemOne
    {
        /// <summary>
        /// The same angle in (-180, 180].
        /// </summary>
        public static float NormalizeAngle(float angle)
        {
            angle = Mathf.Repeat(angle, 360f);
            return angle > 180f ? angle - 360f : angle;
        }

        /// <summary>
        /// Pitch and yaw of a direction in the frame.
        /// </summary>
        public static void DecomposeEulerAngle(Vector3 forward, Vector3 up, Vector3 direction, ref float pitch, ref float yaw)
        {
            Vector3 right = Vector3.Cross(up, forward);
            float x = Vector3.Dot(direction, right);
            float y = Vector3.Dot(direction, up);
            float z = Vector3.Dot(direction, forward);
            yaw = Mathf.Atan2(x, z) * Mathf.Rad2Deg;
            pitch = -Mathf.Atan2(y, Mathf.Sqrt(x * x + z * z)) * Mathf.Rad2Deg;
        }

        /// <summary>
        /// The unit direction with the given pitch and yaw in the frame.
        /// </summary>
        public static Vector3 ComposeEulerAngle(Vector3 forward, Vector3 up, float pitch, float yaw)
        {
            Vector3 right = Vector3.Cross(up, forward);
            float p = pitch * Mathf.Deg2Rad;
            float w = yaw * Mathf.Deg2Rad;
            return (right * (Mathf.Cos(p) * Mathf.Sin(w)) - up * Mathf.Sin(p) + forward * (Mathf.Cos(p) * Mathf.Cos(w))).normalized;
        }
    }
}
