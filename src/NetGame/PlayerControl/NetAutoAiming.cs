/*
 * Aims the view automatically at a nearby enemy while switched on. AutoAim(true) enables it and
 * calls ClearManualAdjust on an AimingAdjust component of the same GameObject. Update then runs at
 * most once per TICK seconds of real time. It picks the enemy pawn closest in angle to the main
 * character's view within AffectRadius of its eye, and locks that pawn if nothing blocks the line
 * to it. AdjustView then rotates the given input toward the locked target. Auto aim switches
 * itself off as soon as a scan finds nothing to lock.
 */
using UnityEngine;

using NetGame.Player;

namespace NetGame.PlayerControl
{
    public class NetAutoAiming : MonoBehaviour, ObNPMemberBase
    {

        bool mIsAiming;

        NetPawnBase lastAutoAimingTarget;


        /// <summary>
        /// The enemy locked across scans. A different nearest enemy is accepted only once this one
        /// is dead or cleared.
        /// </summary>
        NetPawnBase autoAimingFriend = null;
        Vector3 middlePoint;
        public float AffectRadius = 50;
        public float Speed = 1;
        private const float TICK = 0.1f;
        private float mLastTime = 0.0f;
        Transform mCameraTranform = null;

        void Awake()
        {
            middlePoint = new Vector3(Screen.width / 2, Screen.height / 2, 0.0f);
        }

        public bool IsAimingTarget
        {
            get
            {
                return lastAutoAimingTarget != null;
            }
        }

        public Transform CameraTranform
        {
            get { return mCameraTranform; }
            set { mCameraTranform = value; }
        }

        public void AutoAim(bool isOn)
        {
            mIsAiming = isOn;
            if (mIsAiming)
            {
                AimingAdjust aa = this.gameObject.GetComponent<AimingAdjust>();
                if (aa != null)
                    aa.ClearManualAdjust();
            }
        }

        public Vector3 AdjustView(Quaternion curRot, Vector3 curPos, Vector3 input, float deltaTime)
        {
            if (mIsAiming)
            {
                if (lastAutoAimingTarget != null)
                {
                    Vector3 dir = lastAutoAimingTarget.GetAutoAimPosition() - curPos;
                    Quaternion newRot0 = curRot;
                    Quaternion newRot1 = Quaternion.LookRotation(dir);
                    // Slerp clamps its factor to 0..1. With deltaTime 0.02 and Speed 1, the view
                    // turns 2% of the remaining angle per frame, and a product of 1 or more snaps
                    // straight onto the target.
                    newRot1 = Quaternion.Slerp(newRot0, newRot1, deltaTime * Speed);

                    input = input + (newRot1.eulerAngles - newRot0.eulerAngles);
                    // One 360-degree shift per axis folds Euler jumps such as 350 back to -10.
                    if (input.x > 180)
                        input.x -= 360;
                    else if (input.x < -180)
                        input.x += 360;

                    if (input.y > 180)
                        input.y -= 360;
                    else if (input.y < -180)
                        input.y += 360;
                }
            }
            return input;
        }

        public void Update()
        {
            if (!mIsAiming)
                return;
            float time = Time.realtimeSinceStartup;
            // Throttles scanning: a call at 5.00 s sets the next allowed scan to 5.10 s, and calls
            // in between return here.
            if (time < mLastTime)
                return;
            mLastTime = time + TICK;

            // Cleared on each scan, so a target stays only if this scan locks it again.
            lastAutoAimingTarget = null;

            NetGame.Player.NetPlayerPawnBase characher = NetShortcut.GetMainChar();

            if (characher != null)
            {
                NetPawnBase nearestEnemy = null;

                Vector3 direction = characher.GetViewDirection(Vector3.zero);
                Vector3 position = characher.GetEyePosition();
                // With zero cast distance, the sweep reports the colliders already overlapping the
                // sphere at the eye.
                RaycastHit[] cols = Physics.SphereCastAll(position, AffectRadius, direction, 0, EngineUtil.MaskOrCreature);
                if (cols.Length > 0)
                {
                    // Starting at 180 lets any pawn not directly behind the view win the first
                    // comparison.
                    float minAngle = 180.0f;
                    foreach (RaycastHit ch in cols)
                    {
                        NetPawnBase pawn = EngineUtil.GetComponentInParent<NetPawnBase>(ch.collider.transform);
                        if (pawn != null)
                        {
                            if (!characher.IsTeammate(pawn) && !pawn.IsDead() && !pawn.IsInvincible)
                            {
                                float a = Vector3.Angle(direction, (pawn.Position - position).normalized);
                                if (a < minAngle)
                                {
                                    minAngle = a;
                                    nearestEnemy = pawn;
                                }
                            }


                        }
                    }



                }
                if (nearestEnemy != null)
                {
                    // The IgnoreRaycast calls on both pawns bracket only the linecast. The
                    // linecast tests layers outside MaskOrCreature, and any hit counts as blocked,
                    // so no lock is made.
                    nearestEnemy.IgnoreRaycast(true);
                    characher.IgnoreRaycast(true);
                    if (!Physics.Linecast(characher.GetEyePosition(), nearestEnemy.Position, ~EngineUtil.MaskOrCreature))
                    {
                        // If a different enemy is nearest while the previous lock is still alive,
                        // nothing is locked here, and the block below turns auto aim off.
                        if (autoAimingFriend == null || autoAimingFriend.IsDead() || autoAimingFriend == nearestEnemy)
                        {
                            autoAimingFriend = nearestEnemy;
                            lastAutoAimingTarget = nearestEnemy;
                        }

                    }
                    nearestEnemy.IgnoreRaycast(false);
                    characher.IgnoreRaycast(false);
                }

            }

            // Any scan that ends without a lock, including one with no main character, disables
            // auto aim and forgets the locked enemy. AutoAim(true) must be called to start again.
            if (lastAutoAimingTarget == null)
            {
                autoAimingFriend = null;
                mIsAiming = false;
            }
         
        }

    }



}
