/*
 * Holds an AI entity's shared state: its pawn, transforms, behavior state, cached Unity components
 * and module objects. Other code reaches these through properties, most of which only the entity
 * or its subclasses may set. The constructor starts each entity as an AI attacker that is not
 * alert. A hand-written coroutine enumerator delays a kill until the end of the current frame.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;
using GameAI;
using GameBase;

namespace Gameplay
{
    /// <summary>
    /// Holds the entity it belongs to. Only this class can assign it.
    /// </summary>
    public sealed class CombatModule : ObClassBase
    {
        private Entity2 _entity;
        public Entity2 entity
        {
            get { return _entity; }
            private set { _entity = value; }
        }
    }
    public sealed partial class Entity2 : ObClassBase
    {
        protected PawnBase Pawn;

        public Transform RootTransform;

        public Transform AimTransform;

        /// <summary>
        /// Created in the constructor, so a new entity always has one. Target providers and plans
        /// read its Target and ViewState.
        /// </summary>
        public EntityState Behavior;

        private ActionPlan actionPlan;

        private MoveController moveController;

        private ActorAnimationSet animationSet;

        private EntityDamageType damageType;

        private AttackerType attackerType;

        public bool IsAlert;

        private float reactivateDelay;

        private bool isImmortal;

        private bool ignorePlayerHit;

        private bool isHitPending;

        private Transform attackStart;

        private ItemKind entityType;

        private GameObject cachedGO;

        private Transform cachedTransform;

        private NavMeshAgent cachedNav;

        private Animation cachedAnim;

        private BrainController entityBrain;

        private AnimController seqMdl;

        private PlayerModule plyMdl;

        private SquadUnit sensMdl;

        private CombatModule combatMdl;

        private EntityBase rotMdl;

        private StateBlock status;

        private NodeStore storeValue;

        private float walkAnimDist;

        private float runAnimDist;

        private bool isInitialMotionEvent;

        private bool isResetPlan;

        public Entity2()
        {
            Behavior = new EntityState();
            attackerType = AttackerType.AI;
            IsAlert = false;
        }

        public ItemKind EntityType
        {
            get { return entityType; }
            protected set { entityType = value; }
        }

        public GameObject CachedGO
        {
            get { return cachedGO; }
            private set { cachedGO = value; }
        }

        /// <summary>
        /// EntityTargetProvider reads this as the target's transform. Only this class can set it.
        /// </summary>
        public Transform CachedTransform
        {
            get { return cachedTransform; }
            private set { cachedTransform = value; }
        }

        public NavMeshAgent CachedNav
        {
            get { return cachedNav; }
            protected set { cachedNav = value; }
        }

        public Animation CachedAnim
        {
            get { return cachedAnim; }
            set { cachedAnim = value; }
        }

        public BrainController EntityBrain
        {
            get { return entityBrain; }
            protected set { entityBrain = value; }
        }

        public AnimController SeqMdl
        {
            get { return seqMdl; }
            protected set { seqMdl = value; }
        }

        public PlayerModule PlyMdl
        {
            get { return plyMdl; }
            protected set { plyMdl = value; }
        }

        public SquadUnit SensMdl
        {
            get { return sensMdl; }
            protected set { sensMdl = value; }
        }

        public CombatModule CombatMdl
        {
            get { return combatMdl; }
            private set { combatMdl = value; }
        }

        public EntityBase RotMdl
        {
            get { return rotMdl; }
            set { rotMdl = value; }
        }

        public StateBlock Status
        {
            get { return status; }
            protected set { status = value; }
        }

        public NodeStore store
        {
            get { return storeValue; }
            protected set { storeValue = value; }
        }

        public float WalkAnimDist
        {
            get { return walkAnimDist; }
            set { walkAnimDist = value; }
        }

        public float RunAnimDist
        {
            get { return runAnimDist; }
            set { runAnimDist = value; }
        }

        public bool IsInitialMotionEvent
        {
            get { return isInitialMotionEvent; }
            set { isInitialMotionEvent = value; }
        }

        public bool IsResetPlan
        {
            get { return isResetPlan; }
            private set { isResetPlan = value; }
        }

        /// <summary>
        /// Coroutine for a hit resolved at the end of the frame. The first MoveNext yields
        /// WaitForEndOfFrame. The second sets isHitPending and kills the owner with the stored
        /// bullet GUID and attacker type, and then the sequence ends.
        /// </summary>
        private sealed class DelayedHitEnumerator : IDisposable, IEnumerator, IEnumerator<object>
        {
            internal long bulletGUID;
            internal AttackerType attackerType;
            internal int step;
            internal object currentValue;
            internal long hitId;
            internal AttackerType sourceType;
            internal Entity2 owner;

            object IEnumerator<object>.Current
            {
                get { return currentValue; }
            }

            object IEnumerator.Current
            {
                get { return currentValue; }
            }

            public bool MoveNext()
            {
                // step is cleared to -1 before the switch. A step other than 0 or 1, or an
                // exception thrown in Kill, therefore leaves the enumerator finished.
                int current = step;
                step = -1;
                switch (current)
                {
                    case 0:
                        currentValue = new WaitForEndOfFrame();
                        step = 1;
                        return true;
                    case 1:
                        // The flag is set from a table constant before Kill runs.
                        owner.isHitPending = Constants.ayn(233522) != 0;
                        owner.Kill(bulletGUID, attackerType, null);
                        step = -1;
                        break;
                }
                return false;
            }

            /// <summary>
            /// Disposing marks the enumerator finished, so a stopped coroutine never reaches the
            /// kill step.
            /// </summary>
            public void Dispose()
            {
                step = -1;
            }

            public void Reset()
            {
                throw new NotSupportedException();
            }
        }
    }
}
