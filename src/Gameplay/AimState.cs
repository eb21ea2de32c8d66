using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// The aim tracking the HUDs draw: while an enemy is tracked, a frame at the crosshair and a
    /// pointer toward the enemy's aim point. The player controllers write it every frame.
    /// </summary>
    public sealed class AimState
    {
        public static readonly AimState Instance = new AimState();

        public static AimState LastTraceData { get { return Instance; } }

        public bool IsTracking;

        /// <summary>
        /// Screen position of the crosshair.
        /// </summary>
        public Vector3 ScreenCenter;

        /// <summary>
        /// Screen position of the tracked enemy's aim point.
        /// </summary>
        public Vector3 TargetScreenPosition;

        public bool bHitEnemy { get { return IsTracking; } }

        public Vector3 crossPositionScreen { get { return ScreenCenter; } }

        public Vector3 aimPositionScreen { get { return TargetScreenPosition; } }

        /// <summary>
        /// Tracks the enemy at the given aim point, or nothing with tracking false.
        /// </summary>
        public void Track(bool tracking, Vector3 aimPoint)
        {
            IsTracking = tracking && Camera.main != null;
            if (!IsTracking)
            {
                return;
            }
            ScreenCenter = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            TargetScreenPosition = Camera.main.WorldToScreenPoint(aimPoint);
            TargetScreenPosition.z = 0f;
        }
    }
}
