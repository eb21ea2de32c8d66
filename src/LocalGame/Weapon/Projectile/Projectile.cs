/*
 * Moves projectiles in fixed-interval steps with a CharacterController, and adds a rocket that
 * explodes on contact or after a short fuse. Update advances only after updateInterval has passed,
 * moves by velocity times the elapsed time, and lets ShouldBounce react to a collision using the
 * hit captured in OnControllerColliderHit. It then applies gravity unless the bounce asked to skip
 * it. Subclasses shape motion through the CustomGravity, ShouldBounce and CustomTransformProcess
 * hooks, and RocketRPG launches along the instigator's view, ignores teammates and has no gravity.
 */
using GameBase;
using UnityEngine;

namespace LocalGame.Weapon.Projectile
{
    public class Projectile : Actor
    {
        protected Vector3 velocity;
        protected float updateInterval;
        protected Vector3 gravityAcceleration;
        protected CharacterController controller;
        protected ControllerColliderHit lastHit;
        protected float lastUpdateTime = 0f;
        public Projectile()
        {
        }
        /// <summary>
        /// The actor that launched this projectile (its Owner).
        /// </summary>
        protected Actor instigatorActor
        {
            get { return Owner; }
        }

        /// <summary>
        /// Same as instigatorActor.
        /// </summary>
        protected Actor owner
        {
            get { return instigatorActor; }
        }

        public Vector3 Velocity
        {
            set { velocity = value; }
        }
        public Vector3 Gravity
        {
            get { return gravityAcceleration; }
            set { gravityAcceleration = value; }
        }
        public override void Initialize()
        {
            base.Initialize();
            // Use CharacterController for projectile because it holds all we need.
            controller = gameObject.AddComponent<CharacterController>();
            controller.radius = 0.1f;
            controller.height = 0.1f;
            controller.stepOffset = 0;
            controller.slopeLimit = 90;
            controller.center = new Vector3(0, 5, 0);
            // With a 0.3-second interval, motion happens in coarse steps rather than every frame.
            updateInterval = 0.3f;

            // Example: (0,-300,0) over a 0.3-second step lowers the vertical speed by 90.
            gravityAcceleration = new Vector3(0, 5f * -60f, 0);
        }
        protected virtual bool ShouldBounce(ControllerColliderHit hit, float len, float realMoveTime)
        {
            return false;
        }
        protected virtual void CustomTransformProcess(float realMoveTime)
        {

        }
        protected virtual void CustomGravity(Vector3 oldPos, Vector3 destPos)
        {

        }
        private void CapturedColliderHit(ControllerColliderHit hit)
        {
            this.lastHit = hit;
        }

        /// <summary>
        /// Unity calls this during controller.Move, so when Update checks the flags, lastHit holds
        /// the contact from the move just made.
        /// </summary>
        private void OnControllerColliderHit(ControllerColliderHit hit)
        {
            CapturedColliderHit(hit);
        }

        public void Update()
        {
            // The first call seeds the step clock with the current time.
            if (lastUpdateTime < 1e-5)
            {
                lastUpdateTime = Time.time;
            }
            if (Time.time >= lastUpdateTime + updateInterval)
            {
                if (velocity.magnitude > MathUtil.EPSILON_PHY)
                {
                    if (controller != null)
                    {
                        // lastUpdateTime advances only inside this branch, so after a period with
                        // no speed or no controller, realMoveTime spans that whole gap.
                        float realMoveTime = Time.time - lastUpdateTime;
                        lastUpdateTime = Time.time;
                        bool useGravity = true;
                        Vector3 oldPos = transform.position;
                        Vector3 destPos = transform.position + velocity * realMoveTime;
                        CustomGravity(oldPos, destPos);
                        CollisionFlags move = controller.Move(destPos - oldPos);
                        // Any collision flag passes the hit and the attempted distance to
                        // ShouldBounce; a true result skips gravity for this step.
                        if (move != CollisionFlags.None)
                        {
                            float dist = Vector3.Distance(destPos, oldPos);
                            if (ShouldBounce(lastHit, dist, realMoveTime))
                                useGravity = false;
                        }
                        if (useGravity)
                        {
                            // Gravity is applied after the move, so it affects the next step's
                            // displacement.
                            velocity += gravityAcceleration * realMoveTime;
                        }
                        CustomTransformProcess(realMoveTime);
                    }
                }
            }
        }
    }
}

namespace LocalGame.Weapon.Projectile
{
    // This class will be used for RPG rocket
    // Rocket use raycast & have no gravity.
    sealed class RocketRPG : GrenadeRaycast
    {
        /// <summary>
        /// Fuse in real seconds. Update explodes the rocket once this counts below 0.01, about 0.2
        /// s after spawn, even without contact.
        /// </summary>
        private float delayContact = 0.2f;

        /// <summary>
        /// Launch speed of a rocket, as the PvP throw (NetWeaponThrow) uses.
        /// </summary>
        private const float LaunchSpeed = 40f;

        /// <summary>
        /// Launches a rocket of the weapon's item from its fire position along its instigator's
        /// view.
        /// </summary>
        public static RocketRPG Launch(GameBase.WeaponBase weapon)
        {
            Vector3 direction = weapon.Instigator.GetViewDirection(Vector3.zero);
            RocketRPG rocket = weapon.GameLevel.Spawn<RocketRPG>(weapon.Instigator, weapon.GetFirePosition(), Quaternion.LookRotation(direction));
            // SetParam runs LoadConfig before PreloadAsset, so the asset path set in LoadConfig
            // below is the one that gets downloaded.
            rocket.SetParam(weapon.ItemWeapon, direction * LaunchSpeed);
            return rocket;
        }
        protected override void LoadConfig()
        {
            // The base reads assetPath from the appearance table; the lines below override it,
            // along with the target, gravity and spin settings.
            base.LoadConfig();
            targetType = typeof(GameAI.AIPawn);
            gravityAcceleration = new Vector3(0, 0, 0);
            spinEnabled = false;
            assetPath = "CheapDirt";
            minDamagePercent = 0.5f;
        }
        protected override bool CanHitTarget(RaycastHit hit, float moveLength, float startFrameTime)
        {
            PlayerPawnBase myInstigator = GetInstigatorPlayer();
            
            // Teammates of the instigating player, found either through the controller's pawn or
            // through a hit box's owner, return false and are not hit.
            if (hit.collider is CharacterController)
            {
                PawnBase pawn = hit.collider.GetComponent<PawnBase>();
                if (pawn != null)
                {
                    if (pawn.IsTeammate(myInstigator))
                        return false;
                }
            }

            HitBoxFlag flag = hit.collider.GetComponent<HitBoxFlag>();
            if (flag != null)
            {
                PawnBase pawn = flag.Owner;
                if (pawn != null)
                {
                    if (pawn.IsTeammate(myInstigator))
                        return false;
                }
            }
            // Stops the rocket before it explodes at the contact point.
            velocity = Vector3.zero;
            gravityAcceleration = Vector3.zero;
            Explode(hit.point);

            return true; 
        }
        /// <summary>
        /// Hides the inherited Update, so the fuse countdown runs before the inherited movement
        /// step.
        /// </summary>
        new public void Update()
        {
            if (delayContact > 0.01f)
            {
                delayContact -= Gameplay.TimeSource.GetDeltaTime(true); // realtime
                if (delayContact < 0.01f)
                    Explode(Position);
            }

            base.Update();
        }
    }
}
