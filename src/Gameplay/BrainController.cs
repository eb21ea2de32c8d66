using UnityEngine;
using GameAI;
using GameBase;

namespace Gameplay
{
    /// <summary>
    /// The entity's brain. For an AI pawn it picks a target every Frequency seconds (the most
    /// hated attacker, else the nearest enemy in sight) and every frame lets its planner run the
    /// best behaviour: chase and attack the target, walk to a wander point, or stand guard. For a
    /// player it only holds the current utility action.
    /// </summary>
    public sealed partial class BrainController
    {
        private bool running;
        private float thinkTimer;
        private float repathTimer;
        private float nextAttackTime;
        private float attackHitTime = -1f;
        private float attackEndTime;
        private bool firing;
        private Vector3 lookTarget;
        private bool hasLookTarget;
        private LittleUtilityAction currentAction;

        /// <summary>
        /// Seconds between two decisions.
        /// </summary>
        public float Frequency = 0.5f;
        public float SkillInterval;
        public float ActionEndTime;
        public float MaxMeleeRadius;
        public float BlendRange;

        public BrainMovement Movement;
        public BrainVision Vision = new BrainVision();
        public BrainHearing Hearing = new BrainHearing();
        public BrainMoveController MoveController;
        public BrainMaster mMaster = new BrainMaster();
        public BrainFightManager mFightMgr;
        public BrainModel ModelObject;
        public BrainGear StockGearModule = new BrainGear();
        public float HeadGearFactor;
        public float HeadGearVelFactor;
        public float bossDelayTimeBeforeAtk;
        public float bossExtraAttackDelayTime;

        /// <summary>
        /// The seven movement tuning values on the blackboard.
        /// </summary>
        public EntityState.EntityStateMovement Tuning { get { return owner.Behavior.edn; } }

        public EntityState.EntityStateInput AnimData { get { return owner.Behavior.ViewState; } }

        public EntityState.EntityStateInput NetData { get { return owner.Behavior.ViewState; } }

        public EntityState.EntityStateInput curAnimStates { get { return owner.Behavior.ViewState; } }

        public ref float ExtraParam1 { get { return ref owner.Behavior.AttackRange; } }

        public ref float ExtraParam2 { get { return ref owner.Behavior.eex; } }

        /// <summary>
        /// Distance at which the pawn attacks.
        /// </summary>
        public ref float NormalAttackRange { get { return ref owner.Behavior.AttackRange; } }

        public ref float MeleeAttackDistanceLimit { get { return ref owner.Behavior.AttackRange; } }

        public ref float meleeAttackRange { get { return ref owner.Behavior.AttackRange; } }

        /// <summary>
        /// Seconds between two attacks.
        /// </summary>
        public ref float MeleeAttackInterval { get { return ref owner.Behavior.AttackInterval; } }

        public ref float meleeAttackInterval { get { return ref owner.Behavior.AttackInterval; } }

        /// <summary>
        /// Run speed, from the blackboard's speed pair.
        /// </summary>
        public ref float bossMoveSpeed { get { return ref owner.Behavior.Speeds.RunSpeed; } }

        public float bossNavMeshAgentAcceleration
        {
            get { return owner.CachedNav != null ? owner.CachedNav.acceleration : 0f; }
            set { if (owner.CachedNav != null) owner.CachedNav.acceleration = value; }
        }

        public BrainController CurrentFireMode { get { return this; } }

        public event EntityState.BehavProcessor BehaviorEvent { add { owner.Behavior.BehaviorEvent += value; } remove { owner.Behavior.BehaviorEvent -= value; } }

        public event EntityState.BehavProcessor SyncProcessors { add { owner.Behavior.BehaviorEvent += value; } remove { owner.Behavior.BehaviorEvent -= value; } }

        public void AddBehaviour(EntityBehaviour behaviour) { owner.Behavior.DispatchBehaviour(behaviour); }

        public void RaiseBehaviorEvent(EntityBehaviour behaviour) { owner.Behavior.DispatchBehaviour(behaviour); }

        public void NetState_Fire(EntityBehaviour behaviour) { owner.Behavior.DispatchBehaviour(behaviour); }

        public void DispatchBehaviour(EntityBehaviour behaviour) { owner.Behavior.DispatchBehaviour(behaviour); }

        /// <summary>
        /// The pawn of the current target, or null.
        /// </summary>
        public PawnBase GetAttackTarget()
        {
            Entity2 target = owner.Behavior.Target;
            return target != null && target.IsAlive() ? target.GetPawn() : null;
        }

        public void StartUp()
        {
            if (Movement == null)
            {
                Movement = new BrainMovement(owner);
                MoveController = new BrainMoveController(owner);
                mFightMgr = new BrainFightManager(this);
                ModelObject = new BrainModel(owner);
                planner.Add(new GuardBehavior(owner));
                planner.Add(new PatrolBehavior(owner));
                planner.Add(new ChaseBehavior(owner));
            }
            running = true;
            thinkTimer = 0f;
        }

        /// <summary>
        /// Stops thinking and acting; the pawn stands where it is until StartUp.
        /// </summary>
        public void StopMachine()
        {
            running = false;
            StopFire();
            Halt();
        }

        /// <summary>
        /// Makes the utility action current; refused while the entity is stopped.
        /// </summary>
        public bool SetCurrentAction(LittleUtilityAction action)
        {
            if (owner.Behavior.Stop || owner.IsMoveDisabled())
            {
                return false;
            }
            currentAction = action;
            return true;
        }

        /// <summary>
        /// Breaks off the current attack and backs away from the target for one decision.
        /// </summary>
        public void DoDefense()
        {
            StopFire();
            attackHitTime = -1f;
            Entity2 target = owner.Behavior.Target;
            if (target == null || owner.CachedNav == null || !owner.CachedNav.enabled)
            {
                return;
            }
            Vector3 away = owner.GetPosition() - target.GetPosition();
            away.y = 0f;
            if (away.sqrMagnitude < 1E-4f)
            {
                away = -owner.CachedTransform.forward;
            }
            MoveTo(owner.GetPosition() + away.normalized * Mathf.Max(owner.Behavior.AttackRange, 1f), owner.Behavior.Speeds.RunSpeed);
            thinkTimer = Frequency;
        }

        /// <summary>
        /// Listens to the entity's behaviour events: a damage event is a hit to react to.
        /// </summary>
        private void OnBehaviourEvent(EntityBehaviour behaviour)
        {
            DamageEvent hit = behaviour as DamageEvent;
            if (hit != null && hit.Attacker != null)
            {
                OnHit(hit.Attacker, hit.HitBox);
            }
        }

        /// <summary>
        /// A hit from another entity: a brain without a target turns on its attacker at once.
        /// </summary>
        private void OnHit(Entity2 attacker, HitBoxPos hitBox)
        {
            if (!running)
            {
                return;
            }
            if (owner.Behavior.Target == null || !owner.Behavior.Target.IsAlive())
            {
                SetTarget(attacker);
            }
            ActorAnimationSet set = owner.GetAnimSet();
            if (set != null && owner.SeqMdl != null && attackHitTime < 0f)
            {
                Vector3 fromAttacker = owner.GetPosition() - attacker.GetPosition();
                bool fromBehind = Vector3.Dot(fromAttacker, owner.CachedTransform.forward) > 0f;
                owner.SeqMdl.Play(set.GetHitAnimName(hitBox, fromBehind, EntityTag.Enemy, false), 0.1f, false);
            }
        }

        /// <summary>
        /// One frame of the brain.
        /// </summary>
        public void Tick(float delta)
        {
            if (!running || !(owner.GetPawn() is AIPawn))
            {
                return;
            }
            thinkTimer -= delta;
            if (thinkTimer <= 0f)
            {
                thinkTimer = Frequency;
                Think();
            }
            if (attackHitTime >= 0f && Time.time >= attackHitTime)
            {
                attackHitTime = -1f;
                ApplyMeleeHit(owner.Behavior.Target);
            }
            Entity2 target = owner.Behavior.Target;
            if (target != null && !target.IsAlive())
            {
                SetTarget(null);
            }
            planner.Update();
        }

        private void SetTarget(Entity2 target)
        {
            Entity2 old = owner.Behavior.Target;
            if (old == target)
            {
                return;
            }
            if (old != null)
            {
                AgentTracker.Untarget(old);
            }
            if (target != null)
            {
                AgentTracker.Target(target);
            }
            owner.Behavior.AttackTarget = target;
            owner.Behavior.Target = target;
            owner.IsAlert = target != null;
            if (target == null)
            {
                StopFire();
            }
        }

        /// <summary>
        /// Picks the target: the most hated attacker, else the nearest enemy within sight and
        /// the view cone. Without one, a wander point set on the blackboard (Stat27 with WanderPoint)
        /// is taken up.
        /// </summary>
        private void Think()
        {
            PawnBase pawn = owner.GetPawn();
            Entity2 target = owner.GetMostHated();
            if (target == null)
            {
                float distance;
                Entity2 nearest = AgentTracker.FindNearestEnemy(owner.GetPosition(), pawn.Team, out distance);
                if (nearest != null && distance <= Vision.VisibleRange && InViewCone(nearest))
                {
                    target = nearest;
                }
                else if (owner.Behavior.Target != null && owner.Behavior.Target.IsAlive() && distance <= Vision.VisibleRange)
                {
                    target = owner.Behavior.Target;
                }
            }
            SetTarget(target);
        }

        private bool InViewCone(Entity2 other)
        {
            if (Movement.FOV >= 360f || owner.IsAlert)
            {
                return true;
            }
            Vector3 to = other.GetPosition() - owner.GetPosition();
            to.y = 0f;
            return to.sqrMagnitude < 1E-4f || Vector3.Angle(owner.CachedTransform.forward, to) <= Movement.FOV * 0.5f;
        }

        /// <summary>
        /// Goes for the current target: walks up to attack range, faces it and attacks, with
        /// the weapon while in range or one melee blow per attack clip. False without a target.
        /// </summary>
        public bool Engage(float delta)
        {
            Entity2 target = owner.Behavior.Target;
            PawnBase pawn = owner.GetPawn();
            if (target == null || !target.IsAlive())
            {
                return false;
            }
            Vector3 to = target.GetPosition() - owner.GetPosition();
            to.y = 0f;
            float distance = to.magnitude;
            float range = AttackRange(target);
            lookTarget = target.GetPosition();
            hasLookTarget = true;
            if (Time.time < attackEndTime)
            {
                Halt();
                return true;
            }
            if (distance > range)
            {
                StopFire();
                repathTimer -= delta;
                if (repathTimer <= 0f || !owner.IsMoveDisabled() && owner.CachedNav != null && owner.CachedNav.isStopped)
                {
                    repathTimer = Movement.MaxNavigateElapse;
                    MoveTo(target.GetPosition(), owner.Behavior.Speeds.RunSpeed);
                }
                return true;
            }
            Halt();
            bool facing = to.sqrMagnitude < 1E-4f || Vector3.Angle(owner.CachedTransform.forward, to) <= 30f;
            if (!facing || pawn.DisabledAttack)
            {
                StopFire();
                return true;
            }
            if (pawn.Weapon != null)
            {
                if (!firing)
                {
                    firing = pawn.Weapon.ClientStartFire(0);
                }
            }
            else if (Time.time >= nextAttackTime)
            {
                StartMeleeAttack();
            }
            return true;
        }

        /// <summary>
        /// How close the pawn must be to attack: its weapon's range, else the blackboard's
        /// attack distance, never less than the two bodies touching.
        /// </summary>
        private float AttackRange(Entity2 target)
        {
            PawnBase pawn = owner.GetPawn();
            float range = owner.Behavior.AttackRange;
            if (pawn.Weapon != null && pawn.Weapon.ItemWeapon != null && pawn.Weapon.ItemWeapon.Range > 0f)
            {
                range = pawn.Weapon.ItemWeapon.Range;
            }
            return Mathf.Max(range, pawn.BodyRadius + target.GetPawn().BodyRadius);
        }

        /// <summary>
        /// Plays the attack clip; the blow lands halfway through it and the next may start
        /// after the clip and the attack interval.
        /// </summary>
        private void StartMeleeAttack()
        {
            float length = 1f;
            ActorAnimationSet set = owner.GetAnimSet();
            if (set != null && owner.SeqMdl != null)
            {
                string name = set.GetAttackAnimName(LayerMaskValue.Default, owner.Behavior.Region);
                length = owner.SeqMdl.Play(name, 0.1f, false);
            }
            attackHitTime = Time.time + length * 0.5f;
            attackEndTime = Time.time + length;
            nextAttackTime = attackEndTime + owner.Behavior.AttackInterval;
        }

        private void ApplyMeleeHit(Entity2 target)
        {
            if (target == null || !target.IsAlive() || !owner.IsAlive())
            {
                return;
            }
            Vector3 to = target.GetPosition() - owner.GetPosition();
            to.y = 0f;
            if (to.magnitude > AttackRange(target) + 0.5f)
            {
                return;
            }
            PawnBase pawn = owner.GetPawn();
            DamageParam param = DamageParam.Pop();
            param.SetParam(target.GetPawn().CenterPosition, to.normalized, owner.GetAtk(), AttackerType.AI, pawn, 0, HitBoxPos.Body, 0, BulletGUID.GenerateBulletGUID());
            target.GetPawn().TakeDamage(param);
            param.PushBack();
        }

        public void StopFire()
        {
            if (firing)
            {
                firing = false;
                PawnBase pawn = owner.GetPawn();
                if (pawn != null && pawn.Weapon != null)
                {
                    pawn.Weapon.ClientStopFire(0);
                }
            }
        }

        /// <summary>
        /// Sends the nav agent to a point at the given speed (0 keeps the agent's speed).
        /// </summary>
        public void MoveTo(Vector3 destination, float speed)
        {
            NavMeshAgent nav = owner.CachedNav;
            if (nav == null || !nav.enabled || owner.IsMoveDisabled())
            {
                return;
            }
            if (speed > 0f)
            {
                nav.speed = speed;
            }
            nav.stoppingDistance = owner.Behavior.StoppingDistance;
            nav.SetDestination(destination);
            nav.Resume();
            hasLookTarget = false;
        }

        /// <summary>
        /// Makes the pawn turn toward a point.
        /// </summary>
        public void Face(Vector3 point)
        {
            lookTarget = point;
            hasLookTarget = true;
        }

        /// <summary>
        /// Whether a melee blow or attack clip is still playing out.
        /// </summary>
        public bool IsAttacking
        {
            get { return attackHitTime >= 0f || Time.time < attackEndTime; }
        }

        public void Halt()
        {
            NavMeshAgent nav = owner.CachedNav;
            if (nav != null && nav.enabled)
            {
                nav.Stop();
            }
        }

        public bool ReachedDestination()
        {
            NavMeshAgent nav = owner.CachedNav;
            if (nav == null || !nav.enabled || nav.isStopped)
            {
                return true;
            }
            Vector3 to = nav.destination - owner.GetPosition();
            to.y = 0f;
            return to.magnitude <= Mathf.Max(nav.stoppingDistance, 0.1f);
        }

        /// <summary>
        /// The direction the pawn wants to face this frame: the target while fighting, else the
        /// way the agent moves; false when it has no wish.
        /// </summary>
        public bool GetDesiredLook(out Vector3 direction)
        {
            direction = Vector3.zero;
            if (!running)
            {
                return false;
            }
            if (hasLookTarget)
            {
                direction = lookTarget - owner.GetPosition();
            }
            else if (owner.CachedNav != null && owner.CachedNav.enabled)
            {
                direction = owner.CachedNav.velocity;
            }
            direction.y = 0f;
            return direction.sqrMagnitude > 1E-4f;
        }

        /// <summary>
        /// Movement tuning: speeds and turning live on the blackboard, the rest here.
        /// </summary>
        public sealed class BrainMovement : ObClassBase
        {
            private Entity2 owner;
            public float FOV = 360f;
            public float MaxNavigateElapse = 0.5f;
            public float MaxTurnDegree = 360f;

            public BrainMovement(Entity2 owner)
            {
                this.owner = owner;
            }

            public ref float MoveSpeed { get { return ref owner.Behavior.Speeds.RunSpeed; } }
            public ref float MaxTurnSpeed { get { return ref owner.Behavior.Turning.TurnSpeed; } }
            public ref float CloseCombatRadius { get { return ref owner.Behavior.AttackRange; } }
            public float Sight { get { return owner.EntityBrain.Vision.VisibleRange; } set { owner.EntityBrain.Vision.VisibleRange = value; } }
        }

        public sealed class BrainVision : ObClassBase
        {
            /// <summary>
            /// How far away an enemy can be seen.
            /// </summary>
            public float VisibleRange = float.MaxValue;
        }

        public sealed class BrainHearing : ObClassBase
        {
            public float HearStimulateRate;
        }

        /// <summary>
        /// Speeds and turning of the mover, on the blackboard.
        /// </summary>
        public sealed class BrainMoveController : ObClassBase
        {
            private Entity2 owner;
            public float AccelerateSpeed;
            public float DecelerateSpeed;
            public float CrouchSpeedScale;
            public bool SmoothRotate;
            public bool CanFalling;
            public bool RotateOnMoving;
            public bool RotateOnTurning;

            public BrainMoveController(Entity2 owner)
            {
                this.owner = owner;
            }

            public ref float WalkSpeed { get { return ref owner.Behavior.Speeds.WalkSpeed; } }
            public ref float RunSpeed { get { return ref owner.Behavior.Speeds.RunSpeed; } }
            public ref float RotateSpeedKeypressed { get { return ref owner.Behavior.Turning.TurnSpeed; } }
        }

        public sealed class BrainMaster : ObClassBase
        {
            public float castTimeLimit;
            public float beginAttackRange;
            public float attackAgainRange;
            public float fireRangeVariance;
            public float fireRangeOffset;
            public float moveToFireRange;
            public float meleeFireRange;
        }

        /// <summary>
        /// The fight: its data names the target pawn.
        /// </summary>
        public sealed class BrainFightManager : ObClassBase
        {
            private BrainController brain;

            public BrainFightManager(BrainController brain)
            {
                this.brain = brain;
            }

            public BrainFightManager mFightData { get { return this; } }

            public PawnBase TargetPawn { get { return brain.GetAttackTarget(); } }
        }

        public sealed class BrainModel : ObClassBase
        {
            private Entity2 owner;

            public BrainModel(Entity2 owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The transform the animated model hangs under.
            /// </summary>
            public Transform AnimRoot { get { return owner.RootTransform; } }
        }

        public sealed class BrainGear : ObClassBase
        {
            public float PivotAngleX;
            public float PivotAngleY;
            public float PivotAngleZ;
            public float LimitLeft;
            public float LimitRight;
            public float LimitRange;
            public float SafeRange;
        }
    }
}
