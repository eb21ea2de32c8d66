/*
 * Moves a grenade-type projectile by raycasting rather than through a CharacterController.
 * Initialize removes the controller the base class adds. Tick advances the position in straight
 * steps, testing each step with Physics.Raycast and applying gravity. Subclasses decide through
 * ShouldStopAtHit whether a hit ends a step; by default no hit does.
 */
namespace NetGame.Weapon.Projectile
{
    using UnityEngine;
    public class NetGrenadeRaycast : NetGrenade
    {
        public NetGrenadeRaycast()
        {
        }
        public override void Initialize()
        {
            base.Initialize();
            // MoveController is both destroyed and set to null, so any code that tests it sees no
            // controller.
            if (MoveController != null)
            {
                UnityEngine.Object.Destroy(MoveController);
                MoveController = null;
            }
        }
        /// <summary>
        /// Overridden as empty, so no flying-sound logic runs for this projectile.
        /// </summary>
        protected override void LogicFlyingSound()
        {
        }
        protected virtual bool ShouldStopAtHit(RaycastHit hit, float distance, float elapse)
        {
            return false;
        }
        public override void Tick()
        {
            float now_time = EngineUtil.GetSystemRealTime();
            if (LastMoveTime < 0.0f)
            {
                LastMoveTime = now_time;
            }
            if (now_time >= LastMoveTime + TraceInterval)
            {
                // Below 1 unit per second the projectile counts as at rest and no step runs. This
                // is how a subclass that zeroes Velocity halts it.
                if (Velocity.magnitude > 1.0f)
                {
                    float elapse = now_time - LastMoveTime;
                    LastMoveTime = now_time;
                    Vector3 before = transform.position;
                    Vector3 after = transform.position + Velocity * elapse;
                    float distance = Vector3.Distance(after, before);
                    uint layerMask = EngineUtil.LAYER_WEAPON_PROJECTILE_HIT;
                    bool stopped = false;
                    RaycastHit hitResult;
                    // The ray covers exactly this step's travel; for example, 40 units/s over 0.02
                    // s gives 0.8 units. A hit on the projectile's own object is ignored.
                    if (Physics.Raycast(before, Velocity, out hitResult, distance, (int)layerMask))
                    {
                        if (hitResult.collider.gameObject != gameObject)
                        {
                            if (ShouldStopAtHit(hitResult, distance, elapse))
                            {
                                if (Velocity != Vector3.zero)
                                {
                                    Velocity += Gravity * elapse;
                                }
                                stopped = true;
                            }
                        }
                    }
                    // A stopped step leaves the position as it was before the step, while
                    // LogicMoveNotify still runs either way.
                    if (!stopped)
                    {
                        transform.position = after;
                        Velocity += Gravity * elapse;
                    }
                    LogicMoveNotify(elapse);
                }
            }
        }
    }
}
