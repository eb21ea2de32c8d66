/*
 * Holds one entity's shared state, mostly as public fields that the brain, the rotation module and
 * the player code read and write directly. Nested blocks group speeds, movement parameters,
 * turning, view and animation requests, and aiming values. Behaviour events pass through the
 * single multicast delegate BehaviourHandler, which the BehaviorEvent and SyncProcessors events
 * and direct += all feed. Many properties are aliases that return a reference to another field, so
 * reading or assigning through any alias works on the same storage. The constructor fills defaults
 * from the constant table and builds each nested block.
 */
using System.Collections.Generic;

namespace Gameplay
{
    public sealed class EntityState : ObClassBase
    {
        private List<EntityBehaviour> behaviours;
        public float Float1;
        /// <summary>
        /// Public field, so code can add handlers directly with +=, as PlayerModule does; the
        /// events below only forward to it.
        /// </summary>
        public EntityState.BehavProcessor BehaviourHandler;
        public bool Bool1;
        public bool edh;
        public RegionKind Region;
        public float edj;
        public EntityState.EntityStateTiming Speeds;
        public bool EnableGravity;
        public float edm;
        public EntityState.EntityStateMovement edn;
        public EntityState.EntityStateStamina Turning;
        public Entity2 AttackTarget;
        public EntityState.EntityStateInput ViewState;
        public float edr;
        public float Float5;
        public float Float6;
        public bool Bool3;
        public UnityEngine.Vector3 Vec1;
        public EntityState.EntityStateAiming edw;
        public float edx;
        public float Float8;
        public InteractionObject Interaction;
        public bool Bool4;
        public bool Bool5;
        public bool EnableMove;
        public float Float9;
        public EntityStatePath Path;
        private float privateFloat1;
        private bool privateBool1;
        private float privateFloat2;
        public UnityEngine.Vector3 MoveInput;
        public bool Bool6;
        public float NextActionTime;
        public float eel;
        public float eem;
        public Entity2 Target1;
        public float Gravity;
        public SlotKind Slot;
        public float CurrentSpeed;
        public UnityEngine.Vector3 Velocity;
        public Entity2 Target;
        public bool Bool7;
        public bool Bool8;
        private bool privateBool2;
        public float Float14;
        public float eex;
        public float eey;
        public float eez;
        public float AttackRange;
        public float stoppingDistance;
        public float efc;
        public float efd;
        public int efe;
        public int Int2;
        public float Float22;
        public float NextMoveTime;
        public float NextAttackTime;
        public float Float25;
        public float AttackInterval;
        public float efl;
        public float efm;
        public float Float29;
        public float Float30;
        public bool efp;
        public bool Bool10;
        public int Int3;
        public UnityEngine.Vector3 WanderPoint;
        private IFuncObj currentFuncObj;
        private AttackPoint currentAttackPoint;
        private PathDestroyable currentPathDestroyable;
        private bool stop;

        /// <summary>
        /// Every nested block is created here, so Speeds, edn, Turning, ViewState, edw and Path are
        /// non-null after construction. Table-driven defaults are read once per instance.
        /// </summary>
        public EntityState()
        {
            behaviours = new List<EntityBehaviour>();
            Region = RegionKind.None;
            Speeds = new EntityState.EntityStateTiming();
            edn = new EntityState.EntityStateMovement();
            Turning = new EntityState.EntityStateStamina();
            ViewState = new EntityState.EntityStateInput();
            Bool3 = ConstantTable.GetInt(43494) != 0;
            edw = new EntityState.EntityStateAiming();
            eel = ConstantTable.GetFloat(43498);
            eem = ConstantTable.GetFloat(43502);
            Slot = SlotKind.None;
            efd = ConstantTable.GetFloat(43506);
            efl = ConstantTable.GetFloat(43510);
            efm = ConstantTable.GetFloat(43514);
            Float29 = ConstantTable.GetFloat(43518);
            Float30 = ConstantTable.GetFloat(43522);
            // Path is created last and gets a reference back to this state.
            Path = new EntityStatePath(this);
        }

        public IFuncObj CurrentFuncObj
        {
            get { return currentFuncObj; }
            // Private setter, so outside code changes it only through SetCurrentFuncObj.
            private set { currentFuncObj = value; }
        }

        public AttackPoint CurrentAttackPoint
        {
            get { return currentAttackPoint; }
            private set { currentAttackPoint = value; }
        }

        public PathDestroyable CurrentPathDestroyable
        {
            get { return currentPathDestroyable; }
            set { currentPathDestroyable = value; }
        }

        /// <summary>
        /// PlayerModule sets Stop on turret entry and exit. While it is set, PlayerModule skips
        /// per-frame view handling, utility use and interaction.
        /// </summary>
        public bool Stop
        {
            get { return stop; }
            set { stop = value; }
        }

        /// <summary>
        /// The behaviour event; the brain and the pawn classes subscribe under these names.
        /// </summary>
        public event EntityState.BehavProcessor BehaviorEvent
        {
            add { BehaviourHandler += value; }
            remove { BehaviourHandler -= value; }
        }

        /// <summary>
        /// SyncProcessors forwards to BehaviorEvent, which forwards to BehaviourHandler, so all
        /// three names add to and remove from one handler list.
        /// </summary>
        public event EntityState.BehavProcessor SyncProcessors { add { BehaviorEvent += value; } remove { BehaviorEvent -= value; } }

        /// <summary>
        /// Sends a behaviour event to every subscriber.
        /// </summary>
        public void DispatchBehaviour(EntityBehaviour behaviour)
        {
            // With no subscribers the behaviour is dropped. Handlers run in subscription order,
            // and an exception in one stops the rest.
            if (BehaviourHandler != null)
            {
                BehaviourHandler(behaviour);
            }
        }

        /// <summary>
        /// Sets the object the entity is using; null when it uses none.
        /// </summary>
        public void SetCurrentFuncObj(IFuncObj funcObj)
        {
            CurrentFuncObj = funcObj;
        }

        /// <summary>
        /// Reads and writes EnableGravity. The turret code sets the field directly instead.
        /// </summary>
        public bool IsGravity { get { return EnableGravity; } set { EnableGravity = value; } }

        /// <summary>
        /// The view and animation request block, under the names the callers use.
        /// </summary>
        public EntityState.EntityStateInput MyData { get { return ViewState; } }

        public EntityState.EntityStateInput Steering { get { return ViewState; } }

        /// <summary>
        /// How close a move stops before its destination.
        /// </summary>
        public ref float StoppingDistance { get { return ref stoppingDistance; } }

        /// <summary>
        /// Walk and run speed defaults are read from the table each time a block is created.
        /// </summary>
        public sealed class EntityStateTiming : ObClassBase
        {
            public float WalkSpeed = ConstantTable.GetFloat(43526);
            public float RunSpeed = ConstantTable.GetFloat(43530);
        }

        public sealed class EntityStateMovement : ObClassBase
        {
            public float Param1;
            public float Param2;
            public float Param3;
            public float Param4;
            public float Param5;
            public float Param6;
            public float Param7;
        }

        public sealed class EntityStateStamina : ObClassBase
        {
            /// <summary>
            /// TurnSpeed starts at 0, which makes the rotation module snap straight to the desired
            /// look until a speed is set.
            /// </summary>
            public float TurnSpeed;
        }

        /// <summary>
        /// View, move and animation requests written by input and AI code and read by other
        /// modules.
        /// </summary>
        public sealed class EntityStateInput : ObClassBase
        {
            public string AnimName;
            public string AnimSubName;
            public float AnimFadeTime;
            public UnityEngine.Vector3 CameraPosition;
            public InteractionObject InteractTarget;
            public bool AnimLoop;
            public bool AnimRequested;
            public UnityEngine.Vector3 MoveVelocity;
            public float MoveSpeed;
            public List<UnityEngine.GameObject> egz;
            /// <summary>
            /// Rotation is a field, so callers can assign eulerAngles on it in place. Through a
            /// by-value property the change would land on a copy and be lost.
            /// </summary>
            public UnityEngine.Quaternion Rotation;
            public string Text3;

            public EntityStateInput()
            {
                // The animation request flag starts from a table value.
                AnimRequested = ConstantTable.GetInt(43542) != 0;
                egz = new List<UnityEngine.GameObject>();
            }

            /// <summary>
            /// All four return a reference to Rotation, so assigning through any of them writes the
            /// view rotation.
            /// </summary>
            public ref UnityEngine.Quaternion ViewQuaternion { get { return ref Rotation; } }
            public ref UnityEngine.Quaternion AimRotation { get { return ref Rotation; } }
            public ref UnityEngine.Quaternion Rot { get { return ref Rotation; } }
            public ref UnityEngine.Quaternion LookRotation { get { return ref Rotation; } }

            /// <summary>
            /// An animation request: AnimRequested asks for AnimName (sub name AnimSubName) to be faded in over AnimFadeTime
            /// seconds, looping when AnimLoop; the animation module clears AnimRequested when it plays it.
            /// </summary>
            public ref bool bChangeAnim { get { return ref AnimRequested; } }
            /// <summary>
            /// The aliases come in pairs on one field each: bChangeAnim and behaviourFlag on
            /// AnimRequested, mAnimation and behaviourType on AnimName, mAnimBlendTime and
            /// crossFadeSec on AnimFadeTime, mAnimSubName and lastBehaviorType on AnimSubName,
            /// bNeedChangePriority and loop on AnimLoop.
            /// </summary>
            public ref bool behaviourFlag { get { return ref AnimRequested; } }
            public ref string mAnimation { get { return ref AnimName; } }
            public ref string behaviourType { get { return ref AnimName; } }
            public ref float mAnimBlendTime { get { return ref AnimFadeTime; } }
            public ref float crossFadeSec { get { return ref AnimFadeTime; } }
            public ref string mAnimSubName { get { return ref AnimSubName; } }
            public ref string lastBehaviorType { get { return ref AnimSubName; } }
            public ref bool bNeedChangePriority { get { return ref AnimLoop; } }
            public ref bool loop { get { return ref AnimLoop; } }
        }

        /// <summary>
        /// Thirteen aiming values, each read from the table when the block is created.
        /// </summary>
        public sealed class EntityStateAiming : ObClassBase
        {
            public float ehd = ConstantTable.GetFloat(43546);
            public float ehe = ConstantTable.GetFloat(43550);
            public float ehf = ConstantTable.GetFloat(43554);
            public float ehg = ConstantTable.GetFloat(43558);
            public float ehh = ConstantTable.GetFloat(43562);
            public float ehi = ConstantTable.GetFloat(43566);
            public float ehj = ConstantTable.GetFloat(43570);
            public float ehk = ConstantTable.GetFloat(43574);
            public float ehl = ConstantTable.GetFloat(43578);
            public float ehm = ConstantTable.GetFloat(43582);
            public float ehn = ConstantTable.GetFloat(43586);
            public float eho = ConstantTable.GetFloat(43590);
            public float ehp = ConstantTable.GetFloat(43594);
        }

        /// <summary>
        /// Signature of a behaviour handler; it receives the behaviour being dispatched.
        /// </summary>
        public delegate void BehavProcessor(EntityBehaviour behav);
    }
}
