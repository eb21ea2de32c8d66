using System.Collections.Generic;
using UnityEngine;
using GameAI;
using GameBase;

namespace Gameplay
{
    /// <summary>
    /// The entity's operations: set-up from its pawn, the per-frame brain and view update, hits,
    /// kills and the attack value. Only an AI pawn's brain thinks and turns it; a player's
    /// PlayerModule drives it.
    /// </summary>
    public sealed partial class Entity2
    {
        private bool moveDisabled;
        private bool killedBySystem;
        private Dictionary<Entity2, float> hatred = new Dictionary<Entity2, float>();
        private Vector3 lastPosition;

        /// <summary>
        /// Binds the entity to its pawn and animation and builds its modules. An AI pawn's brain
        /// starts at once, the main player's module starts its brain and takes its input; every
        /// entity joins the tracker so others can find it as a target.
        /// </summary>
        public void Init(PawnBase pawn, Animation anim, ItemKind kind)
        {
            Pawn = pawn;
            EntityType = kind;
            CachedGO = pawn.gameObject;
            CachedTransform = pawn.transform;
            RootTransform = pawn.transform;
            AimTransform = pawn.transform;
            CachedNav = pawn.GetComponent<NavMeshAgent>();
            CachedAnim = anim;
            Status = new StateBlock();
            store = new NodeStore(this);
            RotMdl = new EntityBase(this);
            lastPosition = CachedTransform.position;
            Behavior.ViewState.Rotation = CachedTransform.rotation;
            EntityBrain = new BrainController(this);
            if (pawn is AIPawn)
            {
                animationSet = AnimationSetBase.Create(this, kind);
                SeqMdl = new AnimController(this, anim);
                EntityBrain.StartUp();
            }
            else if (pawn == Shortcut.GetMainChar())
            {
                // The local player's module reads its input and is published as GameGlobals.Player.
                PlyMdl = new PlayerModule();
                PlyMdl.Awake(this);
                PlyMdl.OnEntityInit();
            }
            AgentTracker.Add(this);
        }

        /// <summary>
        /// The pawn this entity drives.
        /// </summary>
        public PawnBase GetPawn()
        {
            return Pawn;
        }

        public PawnBase EntityPawn { get { return GetPawn(); } }

        public PawnBase GetActor() { return GetPawn(); }

        public PawnBase GetLogic() { return GetPawn(); }

        public PawnBase WeaponControl() { return GetPawn(); }

        public PawnBase ObjectDrived { get { return GetPawn(); } }

        /// <summary>
        /// The animation names of this entity's kind; null for players.
        /// </summary>
        public ActorAnimationSet GetAnimSet()
        {
            return animationSet;
        }

        /// <summary>
        /// The blackboard every module reads and writes, under the names the pawn classes use.
        /// </summary>
        public EntityState PlayerState2 { get { return Behavior; } }

        public EntityState MyData { get { return Behavior; } }

        /// <summary>
        /// The brain, under the names the pawn classes use for its tuning and events.
        /// </summary>
        public BrainController Brain { get { return EntityBrain; } }

        public BrainController mPawnNetwork { get { return EntityBrain; } }

        public BrainController UseComponent { get { return EntityBrain; } }

        public BrainController actorParams { get { return EntityBrain; } }

        /// <summary>
        /// The pawn's world position.
        /// </summary>
        public Vector3 GetPosition()
        {
            return CachedTransform.position;
        }

        /// <summary>
        /// Puts the pawn exactly on the given transform, position and facing.
        /// </summary>
        public void PlaceAt(Transform place)
        {
            CachedTransform.position = place.position;
            CachedTransform.rotation = place.rotation;
            Behavior.ViewState.Rotation = place.rotation;
        }

        /// <summary>
        /// Whether time for this entity is read from the real-time clock: only the main player's
        /// is, as the pawns' heal timers do.
        /// </summary>
        public bool IsMainPlayer()
        {
            return Pawn != null && Pawn == Shortcut.GetMainChar();
        }

        /// <summary>
        /// The entity's attack value: the AI's normal damage; other pawns deal their weapon's.
        /// </summary>
        public float GetAtk()
        {
            AIPawn ai = Pawn as AIPawn;
            if (ai != null)
            {
                return ai.NormalDmg;
            }
            if (Pawn != null && Pawn.Weapon != null && Pawn.Weapon.ItemWeapon != null)
            {
                return Pawn.Weapon.ItemWeapon.Damage;
            }
            return 0f;
        }

        public float GetAtkValue() { return GetAtk(); }

        public float BossAttackerScale() { return GetAtk(); }

        public bool IsAlive()
        {
            return Pawn != null && !Pawn.IsDestroyed && !Pawn.Dead;
        }

        public bool InTeam(Entity2 other)
        {
            return other != null && other.Pawn != null && Pawn != null && Pawn.IsTeammate(other.Pawn);
        }

        /// <summary>
        /// True once the system has killed the pawn: its body then keeps its pose instead of
        /// falling as a ragdoll, and shows no damage numbers.
        /// </summary>
        public bool IsKilledBySystem()
        {
            return killedBySystem;
        }

        /// <summary>
        /// Kills the pawn on the system's behalf.
        /// </summary>
        public void KillBySystem(AttackerType type)
        {
            killedBySystem = true;
            Kill(BulletGUID.GenerateBulletGUID(), type, null);
        }

        /// <summary>
        /// Kills the pawn with one hit worth all its health, sent through TakeDamage so
        /// invincibility and the death handling apply as for any other hit.
        /// </summary>
        public void Kill(long bulletGUID, AttackerType type, PawnBase killer)
        {
            isHitPending = false;
            if (!IsAlive())
            {
                return;
            }
            DamageParam param = DamageParam.Pop();
            param.SetParam(Pawn.CenterPosition, CachedTransform.forward, Pawn.MaxHealth, type, killer, 0, HitBoxPos.Body, 0, bulletGUID);
            Pawn.TakeDamage(param);
            param.PushBack();
        }

        /// <summary>
        /// Records a hit from another entity: the attacker gains hatred by the damage, and the hit
        /// goes to the listeners (the brain among them) as a damage event.
        /// </summary>
        public void AddBeHit(Entity2 attacker, float damage, HitBoxPos hitBox, AttackerType type)
        {
            if (attacker != null && attacker != this)
            {
                float value;
                hatred.TryGetValue(attacker, out value);
                hatred[attacker] = value + damage;
            }
            DamageEvent evt = BehaviourPool<DamageEvent>.Acquire();
            evt.Attacker = attacker;
            evt.Damage = damage;
            evt.HitBox = hitBox;
            evt.Type = type;
            Behavior.DispatchBehaviour(evt);
            evt.Release();
        }

        /// <summary>
        /// The living entity that has done this one the most damage, or null.
        /// </summary>
        public Entity2 GetMostHated()
        {
            Entity2 best = null;
            float most = 0f;
            List<Entity2> gone = null;
            foreach (KeyValuePair<Entity2, float> item in hatred)
            {
                if (!item.Key.IsAlive())
                {
                    if (gone == null)
                    {
                        gone = new List<Entity2>();
                    }
                    gone.Add(item.Key);
                }
                else if (item.Value > most)
                {
                    most = item.Value;
                    best = item.Key;
                }
            }
            if (gone != null)
            {
                foreach (Entity2 item in gone)
                {
                    hatred.Remove(item);
                }
            }
            return best;
        }

        /// <summary>
        /// Per-frame update from the pawn: the velocity others lead their shots with, the player's
        /// input, then the brain, the turning and the animation.
        /// </summary>
        public void Tick()
        {
            if (Pawn == null || CachedTransform == null)
            {
                return;
            }
            float delta = Time.deltaTime;
            Vector3 position = CachedTransform.position;
            if (delta > 0f)
            {
                Behavior.Velocity = (position - lastPosition) / delta;
            }
            lastPosition = position;
            if (PlyMdl != null)
            {
                PlyMdl.Update();
            }
            if (EntityBrain != null && !Pawn.Dead)
            {
                EntityBrain.Tick(delta);
            }
            if (RotMdl != null && SeqMdl != null)
            {
                RotMdl.Tick(delta);
            }
            if (SeqMdl != null)
            {
                SeqMdl.Tick();
            }
        }

        /// <summary>
        /// Late update: an AI's model faces its view yaw.
        /// </summary>
        public void UpdateModelPos()
        {
            if (SeqMdl == null || Pawn == null || Pawn.Dead || RotMdl == null || RotMdl.IsDisabled)
            {
                return;
            }
            Vector3 euler = Behavior.ViewState.Rotation.eulerAngles;
            CachedTransform.rotation = Quaternion.Euler(0f, euler.y, 0f);
        }

        /// <summary>
        /// The pawn died: the brain stops, the agent halts and the death animation plays.
        /// </summary>
        public void OnDeath()
        {
            if (EntityBrain != null)
            {
                EntityBrain.StopMachine();
            }
            if (CachedNav != null && CachedNav.enabled)
            {
                CachedNav.Stop();
            }
            Behavior.AttackTarget = null;
            Behavior.Target = null;
            hatred.Clear();
            if (SeqMdl != null && animationSet != null)
            {
                SeqMdl.Play(animationSet.GetDeathAnimName(), 0.1f, false);
            }
            AgentTracker.Remove(this);
        }

        /// <summary>
        /// The pawn is being destroyed: the entity leaves the tracker and drops its modules (the
        /// player's module gives up its input and GameGlobals.Player).
        /// </summary>
        public void Release()
        {
            AgentTracker.Remove(this);
            if (PlyMdl != null)
            {
                PlyMdl.OnEntityDestroy();
                PlyMdl = null;
            }
            if (EntityBrain != null)
            {
                EntityBrain.StopMachine();
            }
            hatred.Clear();
            Behavior.AttackTarget = null;
            Behavior.Target = null;
            EntityBrain = null;
            SeqMdl = null;
            Pawn = null;
        }

        /// <summary>
        /// Lets go of the current animation component before the pawn builds a new one; the
        /// animation module then finds the new one itself.
        /// </summary>
        public void ReleaseAnimation()
        {
            if (CachedAnim != null)
            {
                CachedAnim.Stop();
            }
            CachedAnim = null;
            if (SeqMdl != null)
            {
                SeqMdl.CachedAnim = null;
            }
        }

        public void StopAnim() { ReleaseAnimation(); }

        public void DisableMove(bool disable)
        {
            moveDisabled = disable;
            Behavior.EnableMove = !disable;
            if (disable && CachedNav != null && CachedNav.enabled)
            {
                CachedNav.Stop();
            }
        }

        public bool IsMoveDisabled()
        {
            return moveDisabled;
        }

        public void SetAttackDisabled(bool disable)
        {
            if (Pawn != null)
            {
                Pawn.DisabledAttack = disable;
            }
        }

        /// <summary>
        /// Whether the pawn may attack; the inverse of SetAttackDisabled.
        /// </summary>
        public bool mAllowFire
        {
            get { return Pawn != null && !Pawn.DisabledAttack; }
            set { SetAttackDisabled(!value); }
        }

        /// <summary>
        /// Hangs the pawn under a parent (a turret) or back at the top level with null.
        /// </summary>
        public void SetParent(Transform parent)
        {
            CachedTransform.parent = parent;
        }

        /// <summary>
        /// The view direction, from the blackboard's view rotation.
        /// </summary>
        public Vector3 GetViewDirection()
        {
            return Behavior.ViewState.Rotation * Vector3.forward;
        }
    }
}
