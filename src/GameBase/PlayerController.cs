/*
 * Drives the local player's per-frame control and a single timed status on the player's pawn.
 * PawnState is a lazily created singleton that holds one current state and a countdown. EnterState
 * applies a state's effects to the owner given through SetOwner, UpdateState counts the time down,
 * and LeaveState undoes the effects; each of them fires an event through the game flow's event
 * center. PlayerController registers itself as TheController in Initialize and takes a pawn
 * through Possess. Each Update then runs movement, camera, crosshair and NPC operator steps in a
 * fixed order, and LateUpdate syncs the camera position again; a coroutine compares two clocks and
 * can mark the possessed pawn dead.
 */
namespace GameBase
{
    using GameAI;
    using Gameplay;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UISystem;
    using UnityEngine;

    /// <summary>
    /// Singleton state machine for one pawn. SetOwner must be called before EnterState, LeaveState
    /// or Reset, because they all dereference the owner. Only one state is active at a time, and
    /// ELimit means none.
    /// </summary>
    public class PawnState
    {
        private const float StaticRageTime = 5f;
        private static PawnState m_Instance;
        /// <summary>
        /// Current state, where ELimit means no state is active. It is set to ELimit in LeaveState
        /// before the leave event fires.
        /// </summary>
        private EPawnState m_CurState;
        /// <summary>
        /// Seconds left in the current state. UpdateState leaves the state when it crosses zero,
        /// and a value of zero or less is never counted down.
        /// </summary>
        private float mStateTimer;
        private Pawn m_Owner;
        /// <summary>
        /// Injury and weapon damage factors saved by OnBeginAsh and written back by OnEndAsh.
        /// </summary>
        private float mInjuryFactorOld = ConstantTable.nif(71139);
        private float mDamageFactorOld = ConstantTable.nif(71143);
        /// <summary>
        /// Damage factor for the current rage or ash state, set from EnterState's parameters.
        /// </summary>
        private float mDamageFactor = ConstantTable.nif(71147);

        /// <summary>
        /// The first state is ELimit, so the first EnterState accepts any state and leaves
        /// nothing on the owner.
        /// </summary>
        private PawnState()
        {
            this.CurState = EPawnState.ELimit;
        }

        /// <summary>
        /// Switches to a state, reading its timer and factors from param by position. Rules:
        /// nothing happens while the owner has a nonzero EInBirth tag. If a state is already
        /// active, EProtect cannot be replaced at all, only ERage or EAssistRage can replace
        /// another state, and ERage cannot replace EAssistRage. For example, from EArmor a request
        /// for EAssistRage leaves EArmor, clearing IsSuper, then enters EAssistRage, while a
        /// request for EShootSpeed is ignored.
        /// </summary>
        public void EnterState(EPawnState state, float[] param)
        {
            if (this.m_Owner.GetTag(Pawn.PawnTag.EInBirth) == 0)
            {
                if (this.m_CurState != EPawnState.ELimit)
                {
                    if (this.m_CurState == EPawnState.EProtect)
                    {
                        return;
                    }
                    if ((state != EPawnState.ERage) && (state != EPawnState.EAssistRage))
                    {
                        return;
                    }
                    if ((state == EPawnState.ERage) && (this.m_CurState == EPawnState.EAssistRage))
                    {
                        return;
                    }
                    // Undo the old state's effects before the new one's are applied; this also
                    // fires the leave event.
                    this.LeaveState(this.m_CurState);
                }
                object[] eventParam = new object[1];
                eventParam[0] = state;
                GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnMainCharEnterState>(eventParam);
                // The enter event fires and the state is recorded before the parameter checks
                // below, so a short param array leaves the new state recorded with the old timer
                // value.
                this.m_CurState = state;
                switch (state)
                {
                    case EPawnState.EArmor:
                        // EArmor expects param[0] as the duration. EProtect expects param[0] as
                        // the damage factor and param[1] as the duration. Neither branch checks
                        // the array length.
                        this.mStateTimer = param[0];
                        this.m_Owner.IsSuper = true;
                        break;

                    case EPawnState.EProtect:
                        this.m_Owner.DamageFactor = param[0];
                        this.mStateTimer = param[1];
                        break;

                    case EPawnState.ERage:
                    case EPawnState.ESubRage:
                    case EPawnState.EAssistRage:
                        if (param.Length < 2)
                        {
                            Debug.LogError("怒气状态参数不全");
                            return;
                        }
                        // param[0] is the damage rate and param[1] the duration.
                        this.SetRageState(state, param[0], param[1]);
                        break;

                    case EPawnState.EShootSpeed:
                    {
                        if (param.Length < 2)
                        {
                            Debug.LogError("怒气状态参数不全");
                            return;
                        }
                        // param[0] multiplies each carried weapon's fire mode shoot factor, and
                        // param[1] is the duration.
                        float factor = param[0];
                        this.mStateTimer = param[1];
                        this.SetShootFactor(factor);
                        break;
                    }
                    case EPawnState.EAshState:
                        if (param.Length < 2)
                        {
                            Debug.LogError("怒气状态参数不全");
                            return;
                        }
                        // The order differs from the other states: param[0] is the duration and
                        // param[1] the damage factor.
                        this.mStateTimer = param[0];
                        this.mDamageFactor = param[1];
                        this.OnBeginAsh();
                        break;
                }
            }
        }

        /// <summary>
        /// Clears the current state, fires the leave event, then undoes the given state's effects.
        /// It is called from EnterState on replacement, from UpdateState when the timer runs out,
        /// and from Reset. The timer is left as it is, so callers that need it at zero must reset
        /// it themselves.
        /// </summary>
        public void LeaveState(EPawnState state)
        {
            this.m_CurState = EPawnState.ELimit;
            object[] param = new object[1];
            param[0] = state;
            GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnMainCharLeaveState>(param);
            switch (state)
            {
                case EPawnState.EArmor:
                    this.m_Owner.IsSuper = false;
                    break;

                case EPawnState.EProtect:
                    this.m_Owner.DamageFactor = 1f;
                    break;

                case EPawnState.ERage:
                case EPawnState.ESubRage:
                case EPawnState.EAssistRage:
                    this.OnEndRage();
                    break;

                case EPawnState.EShootSpeed:
                    this.SetShootFactor(1f);
                    break;

                case EPawnState.EAshState:
                    this.OnEndAsh();
                    break;
            }
        }

        /// <summary>
        /// Starts the ash state. It saves the owner's injury factor and weapon damage factor,
        /// applies mDamageFactor to weapon damage, spawns the ash actor at the owner, starts the HP
        /// window's ash effect and closes the prop window. OnEndAsh undoes each of these steps.
        /// </summary>
        private void OnBeginAsh()
        {
            if (this.m_Owner == null)
            {
                return;
            }
            // The current value is captured only while the stored one is below 1; otherwise the
            // stored value is kept. The same rule applies to the damage factor below.
            if (this.mInjuryFactorOld < 1f)
            {
                this.mInjuryFactorOld = this.m_Owner.UseProperty.InjuryFactor;
            }
            if (this.m_CurState == EPawnState.EAssistRage)
            {
                this.m_Owner.UseProperty.InjuryFactor = 100f;
            }
            if (this.mDamageFactorOld < 1f)
            {
                this.mDamageFactorOld = this.m_Owner.UseProperty.DamageFactorWeaponRuntime;
            }
            this.m_Owner.UseProperty.DamageFactorWeaponRuntime = this.mDamageFactor;
            this.m_Owner.GameLevel.Spawn<BurnEnemyAsh>(this.m_Owner, this.m_Owner.Position, this.m_Owner.Rotation, true, null);
            BehaviourLocator<HPWindow, HPBhvr>.GetInstance().StartAshEffect();
            BehaviourLocator<PropView, PropBhvr>.GetInstance().CloseWindow();
        }

        /// <summary>
        /// Applies rage to the owner. ERage and EAssistRage pass 1 as the injury factor, while
        /// ESubRage keeps the owner's current injury factor; all three pass mDamageFactor. Only
        /// ERage fires the begin-rage event.
        /// </summary>
        private void OnBeginRage()
        {
            if (this.m_Owner == null)
            {
                return;
            }
            if (this.m_CurState == EPawnState.ERage)
            {
                GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnMainCharBeginRage>(new object[1]);
            }
            if ((this.m_CurState == EPawnState.ERage) || (this.m_CurState == EPawnState.EAssistRage))
            {
                this.m_Owner.ChangeToRageState(1f, this.mDamageFactor);
            }
            else
            {
                this.m_Owner.ChangeToRageState(this.m_Owner.UseProperty.InjuryFactor, this.mDamageFactor);
            }
        }

        /// <summary>
        /// Ending ash destroys every ash actor, marks the owner dead and restores the saved
        /// factors. It then runs the owner's death handling, plays the death camera animation,
        /// tells GamePlay if it exists and reopens the prop window.
        /// </summary>
        private void OnEndAsh()
        {
            foreach (BurnEnemyAsh ash in this.m_Owner.GameLevel.GetActors<BurnEnemyAsh>())
            {
                ash.Destroy();
            }
            this.m_Owner.Dead = true;
            this.m_Owner.UseProperty.InjuryFactor = this.mInjuryFactorOld;
            this.m_Owner.UseProperty.DamageFactorWeaponRuntime = this.mDamageFactorOld;
            this.m_Owner.OnDeadProcess();
            BehaviourLocator<HPWindow, HPBhvr>.GetInstance().EndAshEffect();
            Cameras.PlayMainCameraAnim("BeDeadedCamera", true, 1);
            if (GamePlay.Instance != null)
            {
                GamePlay.Instance.OnPawnDead(this.m_Owner);
            }
            BehaviourLocator<PropView, PropBhvr>.GetInstance().OpenWindow();
        }

        /// <summary>
        /// The owner's RestoreState is the counterpart of ChangeToRageState in OnBeginRage.
        /// </summary>
        private void OnEndRage()
        {
            object[] param = new object[1];
            GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnMainCharEndRage>(param);
            this.m_Owner.RestoreState();
        }

        /// <summary>
        /// Leaves any active state, then zeroes the timer so that UpdateState stays idle.
        /// </summary>
        public void Reset()
        {
            if (this.m_CurState != EPawnState.ELimit)
            {
                this.LeaveState(this.m_CurState);
            }
            this.mStateTimer = 0f;
        }

        /// <summary>
        /// Records the timer and damage factor before OnBeginRage, which reads mDamageFactor and
        /// the already set m_CurState. The state argument is not read here.
        /// </summary>
        public void SetRageState(EPawnState state, float rate, float time)
        {
            this.mStateTimer = time;
            this.mDamageFactor = rate;
            this.OnBeginRage();
        }

        /// <summary>
        /// Sets the shoot factor on the main fire mode of each carried weapon whose item type is
        /// one of the listed melee or weapon kinds. Null slots and other item types are skipped.
        /// </summary>
        private void SetShootFactor(float factor)
        {
            using (List<Weapon>.Enumerator enumerator = this.m_Owner.CarryWeapons.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Weapon current = enumerator.Current;
                    if (current == null)
                    {
                        continue;
                    }
                    switch (ItemTypeUtil.ParseItemType(current.ItemWeapon.ItemTypeId))
                    {
                        case ItemType.eIT_Weapon:
                        case ItemType.eIT_SpearWeapon:
                        case ItemType.eIT_MeleeWeapon:
                        case ItemType.eIT_AxesWeapon:
                        case ItemType.eIT_SwardWeapon:
                            current.MainFireMode.ShootFactor = factor;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Called once per frame. For example, with 0.5 s left and a delta of 0.2 s each frame, the
        /// timer goes to 0.3, then 0.1, then -0.1, and the state is left on that third frame.
        /// </summary>
        public void UpdateState()
        {
            if (this.mStateTimer > 0f)
            {
                this.mStateTimer -= TimeSource.GetDeltaTime(true);
                if (this.mStateTimer <= 0f)
                {
                    this.LeaveState(this.m_CurState);
                }
            }
        }

        public float GetStateTime()
        {
            return this.mStateTimer;
        }

        public void SetOwner(Pawn param)
        {
            this.m_Owner = param;
        }

        public EPawnState CurState
        {
            get => 
                this.m_CurState;
            private set
            {
                this.m_CurState = value;
            }
        }

        /// <summary>
        /// True only in ERage or EAssistRage with time still left; ESubRage does not count.
        /// </summary>
        public bool IsRageState
        {
            get
            {
                if ((this.m_CurState != EPawnState.ERage) && (this.m_CurState != EPawnState.EAssistRage))
                {
                    return false;
                }
                return (this.mStateTimer > 0f);
            }
        }

        /// <summary>
        /// Remaining time in ERage or EAssistRage, and 0 in any other state.
        /// </summary>
        public float RageTime
        {
            get
            {
                if ((this.m_CurState != EPawnState.ERage) && (this.m_CurState != EPawnState.EAssistRage))
                {
                    return 0f;
                }
                return this.mStateTimer;
            }
        }

        /// <summary>
        /// Created on first access and shared afterwards; the owner has to be set on it separately.
        /// </summary>
        public static PawnState Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new PawnState();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// Rage is given ERage's value, 0, so the members after it count up from there. Jump shares
        /// ESubRage's value, Resurrect EArmor's, CoolDown EAddHp's and Hurt1 EShootSpeed's, so a
        /// switch case on one also matches the other.
        /// </summary>
        public enum EPawnState
        {
            ERage,
            ESubRage,
            EArmor,
            EAddHp,
            EShootSpeed,
            EProtect,
            EAssistRage,
            EAshState,
            ELimit,
            Rage = ERage,
            Jump,
            Resurrect,
            CoolDown,
            Hurt1
        }
    }

    public class PlayerController : Actor
    {
        /// <summary>
        /// While above zero, each round of the clock check re-baselines instead of comparing.
        /// CheckLocalTimeFreeze sets it to 10 after a long frame.
        /// </summary>
        private int mProcessTick;
        private bool mEnableMove = true;
        private bool mEnableView = true;
        private bool mEnableAutoAim = false;
        private Pawn mPawn;
        private PawnBase mMyPawn;
        private PawnBase mViewer;
        /// <summary>
        /// Static instance read by the Enable properties and TheController.
        /// </summary>
        private static PlayerController m_ThePlayerController;
        private SceneNpcOperator m_NodeDoorOperator;
        private ThirdPersonCamera m_3rdView;
        private CameraController m_CameraPosSync;
        private uint m_Cid;
        private bool mBehindView;

        public PlayerController()
        {
            this.m_NodeDoorOperator = new SceneNpcOperator();
        }

        /// <summary>
        /// Every 3 seconds, compares how far DateTime.UtcNow and Environment.TickCount have moved
        /// since the last baseline. For example, if 3 s of UtcNow pass while TickCount gains 9000
        /// ms, the gap is 60,000,000 ticks, which is over the 50,000,000 threshold, so the count
        /// increases and both clocks are re-baselined. Once the count passes 30, a live possessed
        /// pawn is marked dead and the count restarts.
        /// </summary>
        private IEnumerator CalcLocalTimeOffset()
        {
            long tick1 = DateTime.UtcNow.Ticks;
            // Milliseconds times 10000 gives 100 ns units, the same unit as DateTime ticks.
            long tick2 = Environment.TickCount * 10000L;
            int tickCount = 0;
            while (true)
            {
                yield return new WaitForSeconds(3f);
                if (this.mProcessTick > 0)
                {
                    this.mProcessTick--;
                    tick1 = DateTime.UtcNow.Ticks;
                    tick2 = Environment.TickCount * 10000L;
                }
                else
                {
                    long frameEndTick = DateTime.UtcNow.Ticks;
                    long offset = Environment.TickCount * 10000L;
                    // Drift in 100 ns units. The threshold is 5000 ms of disagreement between the
                    // two clocks since the last baseline, converted as TickCount is above.
                    float tickDelta = Mathf.Abs((offset - tick2) - (frameEndTick - tick1));
                    if (tickDelta > 5000 * 10000f)
                    {
                        tickCount++;
                        tick1 = DateTime.UtcNow.Ticks;
                        tick2 = Environment.TickCount * 10000L;
                    }
                    if (tickCount > 30)
                    {
                        if (!this.mMyPawn.Dead)
                        {
                            tickCount = 0;
                            this.mMyPawn.Dead = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A frame longer than one second suspends the drift comparison for the next 10 rounds,
        /// about 30 seconds, by re-baselining on each of them.
        /// </summary>
        private void CheckLocalTimeFreeze()
        {
            if (Time.deltaTime > 1f)
            {
                this.mProcessTick = 10;
            }
        }

        /// <summary>
        /// Starts the clock check, strips the placeholder mesh and collider, and adds a
        /// third-person camera configured from the constant table. The third-person camera saves
        /// these settings as its parameters to restore. It also adds the HUD and a camera
        /// controller that follows this transform, then registers this instance as TheController.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            base.StartCoroutine(this.CalcLocalTimeOffset());
            UnityEngine.Object.Destroy(base.GetComponent<MeshRenderer>());
            UnityEngine.Object.Destroy(base.GetComponent<MeshFilter>());
            UnityEngine.Object.Destroy(base.GetComponent<BoxCollider>());
            PlatformVisualLevel.Init(base.gameObject);
            this.m_3rdView = base.gameObject.AddComponent<ThirdPersonCamera>();
            this.m_3rdView.zoomSpeed = ConstantTable.nif(71175);
            this.m_3rdView.minDistance = ConstantTable.nif(71179);
            this.m_3rdView.maxDistance = ConstantTable.nif(71183);
            this.m_3rdView.enabled = ConstantTable.ayn(71187) != 0;
            this.m_3rdView.SaveCurrentParams();
            base.gameObject.AddComponent<HUD>();
            this.m_CameraPosSync = new CameraController();
            this.m_CameraPosSync.SetFollowTarget(this.Transform);
            TheController = this;
            Cameras.ResetCameraPostion();
            Cameras.ResetCameraAnimationSpeed();
            ScoreFlashTool.Init();
            if (ClientDef.IsLAN)
            {
                base.gameObject.AddComponent<FPSStatistic>();
            }
        }

        /// <summary>
        /// Also destroys the main pawn. The static instance is cleared only if it points to this
        /// object, so a newer controller stays registered.
        /// </summary>
        public override void Destroy()
        {
            if (this.MainPawn != null)
            {
                this.MainPawn.Destroy();
            }
            if (m_ThePlayerController == this)
            {
                m_ThePlayerController = null;
            }
            base.Destroy();
        }

        /// <summary>
        /// The pawn kept here is only returned by MainPawn and destroyed in Destroy; the update
        /// steps use the pawn given to Possess.
        /// </summary>
        public void SetMainPawn(Pawn pawn)
        {
            this.mPawn = pawn;
        }

        /// <summary>
        /// The possessed pawn also becomes the viewer and the third-person camera's target. Most
        /// update steps act only while the viewer is this same pawn.
        /// </summary>
        public void Possess(PawnBase pawn)
        {
            this.mMyPawn = pawn;
            this.mMyPawn.Owner = this;
            this.mViewer = pawn;
            this.m_3rdView.Target = this.mViewer;
            this.m_NodeDoorOperator.SetPawn(pawn as PlayerPawnBase);
        }

        /// <summary>
        /// Does the same as LateUpdate plus the camera-follow step, for callers that need the
        /// camera placed outside the normal update.
        /// </summary>
        public void UpdateCameraPosition()
        {
            if (this.m_CameraPosSync != null)
            {
                this.m_CameraPosSync.UpdatePosition();
            }
            if ((this.mMyPawn != null) && (this.mViewer == this.mMyPawn) && !this.mMyPawn.Dead && !this.m_3rdView.enabled)
            {
                this.SyncCameraRoot();
            }
        }

        /// <summary>
        /// In behind view, the camera root is offset from this transform along the viewer's own up,
        /// back and right axes, using lengths from the constant table; otherwise it sits on this
        /// transform.
        /// </summary>
        private void SyncCameraRoot()
        {
            if (this.BehindView)
            {
                Vector3 up = this.mViewer.Transform.TransformDirection(Vector3.up);
                Vector3 back = this.mViewer.Transform.TransformDirection(Vector3.back);
                Vector3 right = this.mViewer.Transform.TransformDirection(Vector3.right);
                Vector3 offset = up * ConstantTable.nif(71191) + back * ConstantTable.nif(71195) + right * ConstantTable.nif(71199);
                Cameras.CachedCameraRootTransform.position = base.transform.position + offset;
            }
            else
            {
                Cameras.CachedCameraRootTransform.position = base.transform.position;
            }
        }

        /// <summary>
        /// Skips the frame when the viewer is missing, not the possessed pawn, dead or
        /// camera-frozen. While movement is enabled and the pawn has an entity, the velocity is the
        /// view state's move direction times a speed. When the input is no longer than a constant
        /// threshold, that speed is a constant instead. Acceleration stays zero when movement is
        /// disabled.
        /// </summary>
        private void UpdateMovement()
        {
            if ((this.mViewer == null) || (this.mViewer != this.mMyPawn) || this.mViewer.Dead || this.mViewer.FreezeCamera)
            {
                return;
            }
            PawnBase pawn = this.mViewer;
            Vector3 acceleration = Vector3.zero;
            if (this.mEnableMove && (pawn.PlayerEntity != null))
            {
                EntityState entityState = pawn.PlayerEntity.Behavior;
                float speedFactor = entityState.ViewState.MoveSpeed;
                float speed = pawn.GetMoveSpeed() * speedFactor;
                entityState.MoveInput = entityState.ViewState.MoveVelocity;
                if (entityState.MoveInput.sqrMagnitude <= ConstantTable.nif(71203))
                {
                    entityState.CurrentSpeed = ConstantTable.nif(71207);
                }
                else
                {
                    entityState.CurrentSpeed = speed;
                }
                pawn.SetVelocity(entityState.ViewState.MoveVelocity * entityState.CurrentSpeed);
                acceleration = entityState.ViewState.MoveVelocity;
            }
            pawn.Acceleration = acceleration;
            // The pawn turns toward this controller's rotation, so the controller's transform
            // carries the view direction.
            pawn.FaceRotation(base.transform.eulerAngles, ConstantTable.ayn(71211) != 0);
            float fov = pawn.GetEyeFOV();
            // A field of view at or below a constant is not applied to the main camera.
            if (fov > ConstantTable.nif(71215))
            {
                Cameras.CachedMainCamera.fieldOfView = fov;
            }
        }

        /// <summary>
        /// Returns early while view is disabled or the UI has focus. The camera angle is this
        /// transform's rotation plus the punch angle, passed through the viewer's LimitCameraView.
        /// </summary>
        private void UpdateView()
        {
            if (!this.mEnableView || UIManager.FocusInUI())
            {
                return;
            }
            if ((this.mViewer != null) && this.mViewer.FirstView && !this.mViewer.Dead && !this.mViewer.FreezeCamera)
            {
                Cameras.CachedCameraRootTransform.localEulerAngles = this.mViewer.LimitCameraView(base.transform.eulerAngles + this.mViewer.GetPunchViewAngle());
            }
        }

        private void UpdateCameraFollow()
        {
            if ((this.mViewer != null) && (this.mViewer == this.mMyPawn) && !this.mViewer.Dead && !this.m_3rdView.enabled)
            {
                this.SyncCameraRoot();
            }
        }

        /// <summary>
        /// While the third-person camera is on, the shake effect is reset each frame instead of
        /// advanced.
        /// </summary>
        private void UpdateCameraShake()
        {
            if ((this.mViewer == null) || (this.mViewer != this.mMyPawn) || this.mViewer.Dead)
            {
                return;
            }
            if (!this.m_3rdView.enabled)
            {
                if (Cameras.MainCameraShakeEffect != null)
                {
                    Cameras.MainCameraShakeEffect.UpdateShake();
                }
            }
            else if (Cameras.MainCameraShakeEffect != null)
            {
                Cameras.MainCameraShakeEffect.Reset();
            }
        }

        /// <summary>
        /// The third-person camera turns off while the viewer is in first view and alive, and it
        /// saves its parameters when doing so. It turns on otherwise, for example on death, and
        /// follows the viewer's latest killer if there is one. The killer is cleared so it is used
        /// only once, and without one the saved parameters are restored.
        /// </summary>
        private void UpdateThirdPersonCamera()
        {
            if (this.mViewer != null)
            {
                if (this.mViewer.FirstView && !this.mViewer.Dead)
                {
                    if (this.m_3rdView.enabled)
                    {
                        this.m_3rdView.enabled = false;
                        this.m_3rdView.SaveCurrentParams();
                    }
                }
                else if (!this.m_3rdView.enabled)
                {
                    this.m_3rdView.enabled = true;
                    this.m_3rdView.Attacker = this.mViewer.LatestKiller;
                    this.mViewer.LatestKiller = null;
                    if (this.m_3rdView.Attacker == null)
                    {
                        this.m_3rdView.RestoreLastParams();
                    }
                }
            }
            if ((this.m_3rdView != null) && this.m_3rdView.enabled)
            {
                this.m_3rdView.UpdateCamera();
            }
        }

        /// <summary>
        /// Writes what the HUD draws from the pawn under the viewer's crosshair: the aim tracking
        /// while auto aim is on and it is a live enemy, and the auto-attack marker.
        /// </summary>
        private void UpdateCrosshair()
        {
            PawnBase target = null;
            bool showIndicator = false;
            if ((this.mViewer != null) && (this.mViewer == this.mMyPawn) && !this.mViewer.Dead && (this.mViewer.Weapon != null))
            {
                target = this.mViewer.Weapon.GetAimingTarget() as PawnBase;
                showIndicator = !this.mViewer.Weapon.IsHideCrossHair;
            }
            // Dead, invincible or teammate targets are not enemies. Auto aim tracks only enemies,
            // and the crosshair marks any other target as friendly. Without a valid viewer and
            // weapon the target is null and both states are cleared.
            bool enemy = (target != null) && !target.Dead && !target.IsInvincible() && !this.mViewer.IsTeammate(target);
            AimState.Instance.Track(enemy && EnableAutoAim, enemy ? target.GetAutoAimPosition() : Vector3.zero);
            CrosshairState.Instance.SetTarget(target != null, (target != null) ? target.CenterPosition : Vector3.zero, !enemy, showIndicator);
        }

        /// <summary>
        /// The order matters: the freeze check comes before anything else, movement sets the pawn's
        /// velocity and facing before the camera root follows it, and the view angle is set before
        /// the shake and third-person camera use it.
        /// </summary>
        public void Update()
        {
            this.CheckLocalTimeFreeze();
            this.UpdateMovement();
            this.UpdateCameraFollow();
            this.UpdateView();
            this.UpdateCameraShake();
            this.UpdateThirdPersonCamera();
            this.UpdateCrosshair();
            this.m_NodeDoorOperator.Tick();
            if (this.m_CameraPosSync != null)
            {
                this.m_CameraPosSync.ApplyAimingFOV();
            }
        }

        public void LateUpdate()
        {
            if (this.m_CameraPosSync != null)
            {
                this.m_CameraPosSync.UpdatePosition();
            }
        }

        public SceneNpcOperator NpcOperator =>
            this.m_NodeDoorOperator;

        public uint Cid
        {
            get => 
                this.m_Cid;
            set
            {
                this.m_Cid = value;
            }
        }

        public Pawn MainPawn =>
            this.mPawn;

        public PawnBase MyPawn =>
            this.mMyPawn;

        public PawnBase Viewer =>
            this.mViewer;

        /// <summary>
        /// EnableMove, EnableView and EnableAutoAim read false when no controller is registered,
        /// and writes are dropped until one is.
        /// </summary>
        public static bool EnableMove
        {
            get
            {
                if (m_ThePlayerController != null)
                {
                    return m_ThePlayerController.mEnableMove;
                }
                return false;
            }
            set
            {
                if (m_ThePlayerController != null)
                {
                    m_ThePlayerController.mEnableMove = value;
                }
            }
        }

        public static bool EnableView
        {
            get
            {
                if (m_ThePlayerController != null)
                {
                    return m_ThePlayerController.mEnableView;
                }
                return false;
            }
            set
            {
                if (m_ThePlayerController != null)
                {
                    m_ThePlayerController.mEnableView = value;
                }
            }
        }

        public static bool EnableAutoAim
        {
            get
            {
                if (m_ThePlayerController != null)
                {
                    return m_ThePlayerController.mEnableAutoAim;
                }
                return false;
            }
            set
            {
                if (m_ThePlayerController != null)
                {
                    m_ThePlayerController.mEnableAutoAim = value;
                }
            }
        }

        public static PlayerController TheController
        {
            get => 
                m_ThePlayerController;
            set
            {
                m_ThePlayerController = value;
            }
        }

        public bool BehindView
        {
            get => 
                this.mBehindView;
            set
            {
                this.mBehindView = value;
            }
        }
    }
}
