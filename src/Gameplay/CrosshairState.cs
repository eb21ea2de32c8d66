using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// The crosshair's shared state: whether the weapon fires by itself (auto attack, set by the
    /// training steps and the sniper fire mode), the auto-attack marker the HUDs draw on the target
    /// under the crosshair (written by the player controllers every frame), the first-entry flag of
    /// the training map and a pending jump.
    /// </summary>
    public sealed class CrosshairState
    {
        public static readonly CrosshairState Instance = new CrosshairState();

        public bool isAutoAttack;

        /// <summary>
        /// Set when the training map is entered for the first time.
        /// </summary>
        public bool mIsFirstEnterMap;

        /// <summary>
        /// A jump asked for by the jump button; the PvP player controller jumps while it is set.
        /// </summary>
        public bool JumpRequested;

        /// <summary>
        /// The auto-attack marker: shown while auto attack is on and the crosshair is on a pawn
        /// (not when the weapon hides the crosshair), at that pawn's screen position; a wrong
        /// target is one that cannot be attacked (a teammate, an invincible pawn).
        /// </summary>
        public bool HasTarget;
        public bool ShowIndicator;
        public bool IsWrongTarget;
        public Vector2 ScreenPosition;

        public bool IsAutomaticFire
        {
            get { return isAutoAttack; }
            set { isAutoAttack = value; }
        }

        public bool IsActive { get { return isAutoAttack; } }

        public bool IsSet { get { return IsActive; } }

        public bool IsWork { get { return HasTarget; } }

        public bool IsTracking { get { return ShowIndicator; } }

        public bool HitEnemy { get { return !IsWrongTarget; } }

        public Vector2 tracePosition { get { return ScreenPosition; } }

        /// <summary>
        /// Puts the marker on a target (its world position) or, with no target, takes it off.
        /// </summary>
        public void SetTarget(bool hasTarget, Vector3 position, bool wrongTarget, bool showIndicator)
        {
            HasTarget = hasTarget && Camera.main != null;
            ShowIndicator = showIndicator;
            IsWrongTarget = wrongTarget;
            if (HasTarget)
            {
                Vector3 screen = Camera.main.WorldToScreenPoint(position);
                ScreenPosition = new Vector2(screen.x, screen.y);
            }
        }

        /// <summary>
        /// Back to manual fire with no marker (the player chose fixed fire).
        /// </summary>
        public void StopAutoAttack()
        {
            isAutoAttack = false;
            HasTarget = false;
            IsWrongTarget = false;
        }
    }
}
