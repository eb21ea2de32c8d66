/*
 * Base networked projectile that replicates movement and receives its launch velocity with its
 * static data. In Tick it moves through a small CharacterController in timed steps, adding gravity
 * after each one. Each step calls LogicMoveNotify, which forwards to UpdateMotion so subclasses
 * can hook per-step effects. ShouldStopAtControllerHit lets subclasses withhold gravity after a
 * collision. Owner changes arrive through the member serialization callback and are stored in
 * Owner.
 */
namespace NetGame.Weapon.Projectile
{
    using UnityEngine;
    using Util;
    public class NetProjectile : NetActor
    {
        #region private define

        protected CharacterController MoveController;
        /// <summary>
        /// Set by OnControllerColliderHit during Move and not cleared between steps, so it holds
        /// the most recent hit reported.
        /// </summary>
        protected ControllerColliderHit LastControllerHit;
        private Vector3 m_Velocity;
        private Vector3 m_Gravity;
        /// <summary>
        /// Minimum real-time seconds between two move steps.
        /// </summary>
        private float m_TraceInterval;
        /// <summary>
        /// Real time of the last step; a negative value makes the next Tick start timing from the
        /// current time.
        /// </summary>
        private float m_LastMoveTime;
        #endregion
        public NetProjectile()
        {
            IsReplicateMovement = true;
        }
        public Vector3 Velocity
        {
            get { return m_Velocity; }
            protected set { m_Velocity = value; }
        }
        protected Vector3 Gravity
        {
            get { return m_Gravity; }
            set { m_Gravity = value; }
        }
        protected float TraceInterval
        {
            get { return m_TraceInterval; }
            set { m_TraceInterval = value; }
        }
        protected float LastMoveTime
        {
            get { return m_LastMoveTime; }
            set { m_LastMoveTime = value; }
        }
        public override void Initialize()
        {
            base.Initialize();
            MoveController = base.gameObject.AddComponent<CharacterController>();
            // A thin capsule, 0.01 in radius and 0.4 tall, centred on the object, so the
            // controller collides almost like a point.
            MoveController.radius = 0.01f;
            MoveController.height = 0.4f;
            MoveController.stepOffset = 0.01f;
            MoveController.slopeLimit = 20.0f;
            MoveController.center = new Vector3(0, 0, 0);
            Velocity = Vector3.zero;
            Gravity = new Vector3(0.0f, -9.8f, 0.0f);
            // Steps run no more often than every 0.02 s, which is at most 50 per second.
            TraceInterval = 0.02f;
            LastMoveTime = 0.0f;
        }
        public override void BeginTranserStaticData()
        {
            StaticSerializer((uint)Net_ActorFun.RC_ProjectileBorn);
        }
        public override void RespondStaticData(uint index, RPCStreamParser parser, bool isOwnerReq)
        {
            Vector3 Velocity;
            // The local variable shadows the property, so the property is assigned through
            // this.Velocity before StaticSerializer is called.
            parser.Out(out Velocity);
            this.Velocity = Velocity;
            StaticSerializer();
        }
        public override void OnSerializeOwner(RPCStreamParser serializer, SerializeState state)
        {
            // The owner side deserializes members and the proxy side serializes them. Both pass
            // OnOwnerChange so that an owner actor is written to Owner.
            MemberDeserializer(serializer, OnOwnerChange, state);
        }
        public override void OnSerializeProxy(RPCStreamParser serializer, SerializeState state)
        {
            MemberSerializer(serializer, OnOwnerChange, state);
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
                if (Velocity.magnitude > 1.0f)
                {
                    if (MoveController != null)
                    {
                        // For example, 0.02 s at 40 units/s forward moves 0.8 units and lowers
                        // vertical speed by 0.196 once gravity is added.
                        float elapse = now_time - LastMoveTime;
                        LastMoveTime = now_time;
                        bool isNeedMoveNotify = true;
                        Vector3 before = transform.position;
                        Vector3 after = transform.position + Velocity * elapse;
                        // Unity calls OnControllerColliderHit during Move, so LastControllerHit is
                        // refreshed before the collision flags are checked.
                        var flags = MoveController.Move(after - before);
                        if (flags != CollisionFlags.None)
                        {
                            float distance = Vector3.Distance(after, before);
                            if (ShouldStopAtControllerHit(LastControllerHit, distance, elapse))
                            {
                                isNeedMoveNotify = false;
                            }
                        }
                        // If a subclass chooses to stop at the hit, gravity is skipped for this
                        // step, but the move has already been applied.
                        if (isNeedMoveNotify)
                        {
                            Velocity += Gravity * elapse;
                        }
                        LogicMoveNotify(elapse);
                    }
                }
            }
        }
        public void OnControllerColliderHit(ControllerColliderHit hit)
        {
            LastControllerHit = hit;
        }
        protected virtual void LogicMoveNotify(float elapse)
        {
            UpdateMotion(elapse);
        }
        protected virtual void LogicBorn(Vector3 location, Vector3 velocity)
        {
        }

        protected virtual bool ShouldStopAtControllerHit(ControllerColliderHit hit, float distance, float elapse)
        {
            return false;
        }
        /// <summary>
        /// The projectile is shown once its static data (speed, weapon) and owner are known.
        /// </summary>
        protected override void OnPawnInit()
        {
            base.OnPawnInit();
            InitializeVisuals();
        }

        /// <summary>
        /// Builds what the projectile looks like.
        /// </summary>
        protected virtual void InitializeVisuals()
        {
        }

        /// <summary>
        /// Runs after each move step with the seconds it covered.
        /// </summary>
        protected virtual void UpdateMotion(float deltaTime)
        {
        }

        private void OnOwnerChange(NetActor actor)
        {
            Owner = actor;
        }
    }
}
