using System.Collections.Generic;

namespace Gameplay
{
    /// <summary>
    /// Shared per-entity state read and written by the player module, the camera and behaviours;
    /// nested parts are made in the constructor, so they are never null after it.
    /// </summary>
    public sealed class EntityState : ObClassBase
    {
        private List<EntityBehaviour> behaviours;
        public float Float1;
        /// <summary>
        /// Receives each entity behaviour event; PlayerModule subscribes and unsubscribes.
        /// </summary>
        public EntityState.BehavProcessor BehaviourHandler;
        public bool Bool1;
        public bool Bool2;
        public RegionKind Region;
        public float Float2;
        public EntityState.EntityStateTiming Timing;
        public bool EnableGravity;
        public float Float3;
        public EntityState.EntityStateMovement Movement;
        public EntityState.EntityStateStamina Stamina;
        public Entity2 Owner;
        /// <summary>
        /// Input-side view state: rotation, move velocity and speed, camera data and interaction
        /// target.
        /// </summary>
        public EntityState.EntityStateInput ViewState;
        public float Float4;
        public float Float5;
        public float Float6;
        public bool Bool3;
        public UnityEngine.Vector3 Vec1;
        public EntityState.EntityStateAiming Aiming;
        public float Float7;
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
        public UnityEngine.Vector3 Vec2;
        public bool Bool6;
        public float Float10;
        public float Float11;
        public float Float12;
        public Entity2 Target1;
        /// <summary>
        /// Set from the constant table in PlayerModule.SetupControl.
        /// </summary>
        public float Gravity;
        public SlotKind Slot;
        public float Float13;
        public UnityEngine.Vector3 Vec3;
        public Entity2 Target2;
        public bool Bool7;
        public bool Bool8;
        private bool privateBool2;
        public float Float14;
        public float Float15;
        public float Float16;
        public float Float17;
        public float Float18;
        public float Float19;
        public float Float20;
        public float Float21;
        public int Int1;
        public int Int2;
        public float Float22;
        public float Float23;
        public float Float24;
        public float Float25;
        public float Float26;
        public float Float27;
        public float Float28;
        public float Float29;
        public float Float30;
        public bool Bool9;
        public bool Bool10;
        public int Int3;
        public UnityEngine.Vector3 Vec4;
        private IFuncObj currentFuncObj;
        private AttackPoint currentAttackPoint;
        private PathDestroyable currentPathDestroyable;
        private bool stop;

        public EntityState()
        {
            behaviours = new List<EntityBehaviour>();
            Region = RegionKind.None;
            Timing = new EntityState.EntityStateTiming();
            Movement = new EntityState.EntityStateMovement();
            Stamina = new EntityState.EntityStateStamina();
            ViewState = new EntityState.EntityStateInput();
            Bool3 = ConstantTable.GetInt(43494) != 0;
            Aiming = new EntityState.EntityStateAiming();
            Float11 = ConstantTable.GetFloat(43498);
            Float12 = ConstantTable.GetFloat(43502);
            Slot = SlotKind.None;
            Float21 = ConstantTable.GetFloat(43506);
            Float27 = ConstantTable.GetFloat(43510);
            Float28 = ConstantTable.GetFloat(43514);
            Float29 = ConstantTable.GetFloat(43518);
            Float30 = ConstantTable.GetFloat(43522);
            Path = new EntityStatePath(this);
        }

        public IFuncObj CurrentFuncObj
        {
            get { return currentFuncObj; }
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
        /// Set while mounted on a turret; movement, view updates and gadget use skip a stopped
        /// entity.
        /// </summary>
        public bool Stop
        {
            get { return stop; }
            set { stop = value; }
        }

        public sealed class EntityStateTiming : ObClassBase
        {
            public float StartDelay = ConstantTable.GetFloat(43526);
            public float EndDelay = ConstantTable.GetFloat(43530);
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
            public float Value;
        }

        public sealed class EntityStateInput : ObClassBase
        {
            public string Text1;
            public string Text2;
            public float Float1;
            public UnityEngine.Vector3 CameraPosition;
            public InteractionObject InteractTarget;
            public bool Bool1;
            public bool Bool2;
            public UnityEngine.Vector3 MoveVelocity;
            public float MoveSpeed;
            public List<UnityEngine.GameObject> Objects;
            /// <summary>
            /// View rotation; pitch is kept in range by ClampViewPitch.
            /// </summary>
            public UnityEngine.Quaternion Rotation;
            public string Text3;

            public EntityStateInput()
            {
                Bool2 = ConstantTable.GetInt(43542) != 0;
                Objects = new List<UnityEngine.GameObject>();
            }
        }

        public sealed class EntityStateAiming : ObClassBase
        {
            public float AimParam1 = ConstantTable.GetFloat(43546);
            public float AimParam2 = ConstantTable.GetFloat(43550);
            public float AimParam3 = ConstantTable.GetFloat(43554);
            public float AimParam4 = ConstantTable.GetFloat(43558);
            public float AimParam5 = ConstantTable.GetFloat(43562);
            public float AimParam6 = ConstantTable.GetFloat(43566);
            public float AimParam7 = ConstantTable.GetFloat(43570);
            public float AimParam8 = ConstantTable.GetFloat(43574);
            public float AimParam9 = ConstantTable.GetFloat(43578);
            public float AimParam10 = ConstantTable.GetFloat(43582);
            public float AimParam11 = ConstantTable.GetFloat(43586);
            public float AimParam12 = ConstantTable.GetFloat(43590);
            public float AimParam13 = ConstantTable.GetFloat(43594);
        }

        /// <summary>
        /// Signature for handlers that receive entity behaviours.
        /// </summary>
        public delegate void BehavProcessor(EntityBehaviour behav);
    }
}
