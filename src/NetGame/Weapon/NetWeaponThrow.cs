/*
 * Drives a droppable thrown weapon on the first-person side. Its primary fire mode is a
 * NetWeapFireThrow, and SetupAnimationTime stretches the prepare and fire clips to that mode's
 * PreFireTime and FireRate. Throw computes a launch point and velocity and sends them to the
 * server. When a bring-up finishes while the fire clip is playing, the weapon either raises itself
 * again for another throw or does nothing, instead of running the base bring-up. After the last
 * throw, the weapon marks itself invalid and destroys itself a tenth of a second later.
 */
namespace NetGame.Weapon
{
    using System.Collections;
    using UnityEngine;
    public class NetWeaponThrow : NetWeapon
    {
        public NetWeaponThrow()
        {
            IsDroppable = true;
        }
        /// <summary>
        /// Seconds into the fire animation after which the throw has happened (the delay before
        /// the throw).
        /// </summary>
        protected float AttackEvadeTime
        {
            get { return PropertyStatic.EffectDelayTime; }
        }
        public override void CreateWeaponFire()
        {
            FireMode[(int)FireModeType.Prime] = new WeapFire.NetWeapFireThrow();
            FireMode[(int)FireModeType.Prime].Initialize(this, (int)FireModeType.Prime);
        }
        protected override void BringupFinished(bool[] asThirdPerson)
        {
            // The early-return path below needs all of these: the primary fire mode exists, it is
            // not waiting for release, and the first-person fire clip is playing. If any of them
            // is missing, control falls through to the base bring-up.
            if (FireMode[(int)FireModeType.Prime] != null)
            {
                if (!FireMode[(int)FireModeType.Prime].IsWaitForRelease)
                {
                    if (Attachment1st != null)
                    {
                        if (Attachment1st.AnimComponent != null)
                        {
                            if (Attachment1st.AnimComponent.IsPlaying(Attachment1st.FireAnim))
                            {
                                // Once the clip is past AttackEvadeTime the throw has already
                                // happened, so if another throw is allowed the fire mode is put
                                // down and the bring-up replayed. Before that point nothing
                                // happens.
                                if (Attachment1st.AnimComponent[Attachment1st.FireAnim].time > AttackEvadeTime)
                                {
                                    if (FireMode[(int)FireModeType.Prime].AllowFire())
                                    {
                                        FireMode[(int)FireModeType.Prime].OnPutDown();
                                        PlayBringUp();
                                    }
                                }
                                // Returning here whether or not the re-raise ran keeps the base
                                // bring-up from cutting into a fire clip that is still playing.
                                return;
                            }
                        }
                    }
                }
            }
            base.BringupFinished(asThirdPerson);
        }
        public void SetupAnimationTime()
        {
            if (Attachment1st == null)
            {
                return;
            }
            if (Attachment1st.AnimComponent == null)
            {
                return;
            }
            var grenadePrepareState = Attachment1st.AnimComponent[Attachment1st.PrepareAnim];
            // Speed is clip length over target time, so the clip ends in exactly PreFireTime
            // seconds. For example, a 1.2 s clip with PreFireTime 0.6 plays at speed 2. The fire
            // clip below is fitted to FireRate the same way.
            grenadePrepareState.speed = grenadePrepareState.length / FireMode[(int)FireModeType.Prime].PreFireTime;
            var grenadeFireState = Attachment1st.AnimComponent[Attachment1st.FireAnim];
            grenadeFireState.speed = grenadeFireState.length / FireMode[(int)FireModeType.Prime].FireRate;
        }
        public void Throw()
        {
            Vector3 position;
            Vector3 velocity;
            GetProjectileBeginInfo(out position, out velocity);
            // The check below runs after this send, so the final throw is still reported before
            // the weapon is retired.
            CallServer((ushort)Net_WeaponFun.AC_Throw, position, velocity);
            if (!FireMode[(int)FireModeType.Prime].AllowFire())
            {
                // The weapon retires only when no further throw is allowed and the fire mode is
                // not holding for a release.
                if (!FireMode[(int)FireModeType.Prime].IsWaitForRelease)
                {
                    IsInvalid = true;
                    StartCoroutine(DelayDestory());
                }
            }
        }
        private void GetProjectileBeginInfo(out Vector3 position, out Vector3 velocity)
        {
            Vector3 direction = Instigator.GetViewDirection(Vector3.zero);
            Vector3 bottomRight = Instigator.transform.right;
            // The cross of view direction and the instigator's right gives a view-relative up
            // axis, which is world up when looking level.
            Vector3 bottomUp = Vector3.Cross(direction, bottomRight);
            Vector3 offset = new Vector3(0.0f, 0.25f, 0.25f);
            // The start point is the fire position moved 0.25 along that up axis and 0.25 forward;
            // the sideways offset is zero.
            Vector3 pos = GetFirePosition() + bottomRight * offset.x + bottomUp * offset.y + direction * offset.z;
            position = pos;
            // The weapon's own transform is borrowed to tilt the view direction 60 degrees about
            // its right axis. Its rotation is then restored, so the visible weapon ends unchanged.
            var existRot = transform.rotation;
            transform.rotation = Quaternion.identity;
            transform.forward = direction;
            transform.Rotate(transform.right, 60f, Space.World);
            direction = transform.forward;
            transform.rotation = existRot;
            // Launch speed is fixed at 40 units per second along the tilted direction.
            var power = 40f;
            Vector3 pow = direction * power;
            velocity = pow;
        }
        private IEnumerator DelayDestory()
        {
            yield return new WaitForSeconds(0.1f);
            Destroy();
        }
    }
}
