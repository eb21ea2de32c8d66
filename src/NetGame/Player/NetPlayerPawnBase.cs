/*
 * Runs a networked player pawn in two roles: the locally owned pawn (IsMainChar, set when
 * OnSerializeOwner runs) and remote proxies (set when OnSerializeProxy runs). Tick calls
 * UpdateMovement, SyncTransformState, SyncPhysicsState and then the prop box tick, in that order.
 * The owned pawn moves through CharacterMotor and reports to the server at limited rates: position
 * and rotation at most every 0.2 s, move state when it changes, and velocity through Move_Start,
 * Move_Update and Move_Stop calls. Proxies blend toward replicated rotation and pitch, and replay
 * the move segments that the RPC_AC_Move_* handlers queue in mMoveDataList. The other RPC_AC_*
 * handlers apply death, respawn, damage numbers and prop results, and the Play* methods forward
 * fire and reload to PlayerAnim and to effects on the model's AnimEventHandler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameBase;
using Gameplay;
using NetGame.PlayerApp;
using NetGame.Weapon;
using NetGame.Weapon.Projectile;
using NetGame.Damage;
using NetGame.Event;
using UISystem;

namespace NetGame.Player
{
    /// <summary>
    /// The role is decided again on each serialization, so every method that branches on IsMainChar
    /// can switch behaviour when a pawn changes from owner to proxy.
    /// </summary>
    public class NetPlayerPawnBase : NetPawnBase
    {
        /// <summary>
        /// Euler-angle pitch bounds in degrees on Unity's 0–360 scale, with separate pairs for
        /// first-person and third-person view.
        /// </summary>
        public const float MaxPitch = 273;
        public const float MinPitch = 87;
        public const float MaxPitch3rd = 330;
        public const float MinPitch3rd = 40;

        private const float LandSoundMinSpeed = 0.2f;
        private const float LandSoundMaxSpeed = 2.0f;
        private const float LackJumpDeltaVelY = 0.5f;

        /// <summary>
        /// Supplies body show and hide, raycast ignoring, ragdoll creation and the
        /// AnimEventHandler, so every effect and sound call in this class goes through it.
        /// </summary>
        protected PlayerBodyShapeLoader pawnModel = new PlayerBodyShapeLoader();
        /// <summary>
        /// Every use in this class is null-checked, so a pawn without a PlayerAnim still runs and
        /// simply skips its animations.
        /// </summary>
        protected PlayerAnim playerAnim;
        /// <summary>
        /// Head-sway spring state: mPreShoot is the current angular offset and mCurShoot is its
        /// rate of change. UpdateHeadSway integrates the two, and mPreShoot is added to the punch
        /// angle and to the view direction.
        /// </summary>
        private Vector3 mPreShoot = new Vector3(0, 0.4f, 0);
        /// <summary>
        /// The starting rate gives a kick on the first frames. With a delta of 0.02 s, mPreShoot.x
        /// moves by -6 × 0.02 = -0.12 before clamping.
        /// </summary>
        private Vector3 mCurShoot = new Vector3(-6, 0, 0);
        /// <summary>
        /// Damping rate for mCurShoot, applied as a per-frame factor that falls as deltaTime grows.
        /// </summary>
        private float mAngleSpeed = 3;
        /// <summary>
        /// Spring stiffness: each frame mCurShoot is pulled back by mPreShoot times mAngleP ×
        /// deltaTime, clamped.
        /// </summary>
        private float mAngleP = 5;
        protected CharacterController charController;
        protected CharacterMotor charMotor;
        public float friction = ConstantTable.nif(94132);
        public float accelRate = ConstantTable.nif(94136);
        /// <summary>
        /// Start time of a scripted impulse. While it is above zero, UpdateMovement drives the pawn
        /// along mImpulseDir and mImpulseCurve until mMaxAddingImpulseTime seconds have passed, and
        /// then sets it back to zero.
        /// </summary>
        private float mAddingImpulseTime = ConstantTable.nif(94140);
        private float mMaxAddingImpulseTime;
        /// <summary>
        /// Evaluated at the seconds elapsed since the impulse began, and used as the absolute world
        /// Y of the pawn, not as an offset.
        /// </summary>
        private AnimationCurve mImpulseCurve;
        /// <summary>
        /// Horizontal velocity for the impulse, multiplied by the frame delta each frame.
        /// </summary>
        private Vector3 mImpulseDir = Vector3.zero;
        protected float eyeHeight = ConstantTable.nif(94144);  //当前状态下眼睛高度
        protected float standHeight = ConstantTable.nif(94148);  //Stand状态下眼睛高度
        protected float crouchHeight = ConstantTable.nif(94152);
        /// <summary>
        /// Extra camera drop that builds during the landing dip and decays afterwards. It is
        /// exposed through LandBob.
        /// </summary>
        protected float landBobAmount;
        private bool mLanding;  //着地动作中
        /// <summary>
        /// Second landing phase: once the dip has gone deep enough, the eye rises back to
        /// standHeight.
        /// </summary>
        private bool mLandRising;
        private float mAdjustCrouchBeginTime;  //记录Crouch调整的时间
        /// <summary>
        /// Maps seconds since StartCrouch to eye height, from standHeight at 0 s to crouchHeight at
        /// 1 s. After 1 s it holds the last key.
        /// </summary>
        private AnimationCurve mAdjustCrouchCurve;
        protected GameObject ragdollObj;
        /// <summary>
        /// OnWeaponReady keeps this list free of duplicates.
        /// </summary>
        protected List<NetWeapon> weaponList = new List<NetWeapon>();
        protected PropBox propItems = new PropBox();
        /// <summary>
        /// Last integer pitch and Euler angles sent with SendRot. Rotation is sent again only when
        /// one of their truncated values differs.
        /// </summary>
        private int mSerPitch = ConstantTable.ayn(94156);
        private int mSerX = ConstantTable.ayn(94160);
        private int mSerY = ConstantTable.ayn(94164);
        private int mSerZ = ConstantTable.ayn(94168);
        /// <summary>
        /// Earliest local time at which position and rotation may be sent again. Each send moves it
        /// 0.2 s ahead.
        /// </summary>
        private float mNextPosSendTime = ConstantTable.nif(94172);
        private Vector3 mSendPos = Vector3.zero;
        /// <summary>
        /// Target rotation from the latest proxy serialization. SyncTransformState blends toward it
        /// over the 0.5 s after mRepTime.
        /// </summary>
        private Vector3 mSerRotation;
        private float mRepPitch;
        /// <summary>
        /// Local time when the proxy data arrived. It restarts the rotation and pitch blend.
        /// </summary>
        private float mRepTime;
        /// <summary>
        /// Move state and physics state last reported to the server. A difference from MoveParam
        /// triggers SendMoveState.
        /// </summary>
        private CharMoveState mSendMoveState;
        private PhysicsState mSendPhysiState;
        /// <summary>
        /// FIFO of move segments received from the server. MoveRepSimulate consumes the head, while
        /// Move_Update and Move_Stop edit the tail.
        /// </summary>
        private List<MoveData> mMoveDataList = new List<MoveData>();
        /// <summary>
        /// Quantized velocity from the last Move_* send, used to detect starts, stops and changes.
        /// </summary>
        private Vector3 mLastVelocity = Vector3.zero;
        /// <summary>
        /// Time of the last Move_* send. The elapsed time since it goes out as the duration of the
        /// previous segment.
        /// </summary>
        private float mLastRepMoveTime = ConstantTable.nif(94176);
        /// <summary>
        /// Time of the last Move_Update sent with isJump set. It limits jump updates to one every
        /// 0.1 s.
        /// </summary>
        private float mLastRepMoveJumpTime;
        private bool mLastRepJump;
        private uint mCid;  //cid会被服务器端赋值
        private bool mIsMoving = false;
        private bool mIsCanMove;
        private bool mIsCanRot;
        private bool mIsCanOperate;
        private bool mIsMainChar = false;

        /// <summary>
        /// One replayed movement segment. Velocity is applied until the segment has run for Time
        /// seconds. Time stays 0 while the segment is the open tail and has no end yet. LocalTime
        /// counts how much has been simulated, Pos is the server position at the segment's end (or
        /// start while open), and IsStopped marks the segment that a Move_Stop closed.
        /// </summary>
        private sealed class MoveData
        {
            public Vector3 Velocity;
            public Vector3 Pos;
            public float Time;
            public float LocalTime;
            public bool IsJump;
            public bool IsStopped;
            /// <summary>
            /// Makes the first simulated frame of a segment snap the pawn to Pos once before
            /// moving.
            /// </summary>
            public bool IsJustMove = true;
        }

        public NetPlayerPawnBase()
        {
            // Whether movement replication is on is read from ConstantTable at construction.
            IsReplicateMovement = ConstantTable.ayn(94180) != 0;
        }

        public uint Cid
        {
            get { return mCid; }
            set { mCid = value; }
        }

        /// <summary>
        /// The spawn point the server last placed the pawn at (RPC_AC_PlayerAlive).
        /// </summary>
        public int PosPointId { get; set; }

        public CharacterController CharController
        {
            get { return charController; }
        }

        public CharacterMotor CharMotor
        {
            get { return charMotor; }
        }

        protected bool IsMoving
        {
            get { return mIsMoving; }
            set { mIsMoving = value; }
        }

        public float LandBob
        {
            get { return landBobAmount; }
        }

        public List<NetWeapon> CarryWeapons
        {
            get { return weaponList; }
        }

        public PropBox PropBox
        {
            get { return propItems; }
        }

        public bool IsCanMove
        {
            get { return mIsCanMove; }
            protected set { mIsCanMove = value; }
        }

        public bool IsCanRot
        {
            get { return mIsCanRot; }
            protected set { mIsCanRot = value; }
        }

        public bool IsCanOperate
        {
            get { return mIsCanOperate; }
            protected set { mIsCanOperate = value; }
        }

        public bool IsMainChar
        {
            get { return mIsMainChar; }
            private set { mIsMainChar = value; }
        }

        public override Vector3 HeadNamePosition
        {
            get
            {
                // Raised by the current controller height, so the name tag drops when crouching
                // shrinks the controller to 0.75 of the body height.
                return (base.HeadNamePosition + (Vector3.up * CharController.height));
            }
        }

        public override void Initialize()
        {
            // The base must run first, because the Transform used for the component lookups comes
            // from it.
            base.Initialize();

            charController = Transform.gameObject.GetComponent<CharacterController>();
            charMotor = Transform.gameObject.GetComponent<CharacterMotor>();

            // Records the controller's authored radius and height before UpdateControllerHeight
            // rewrites the height from BodyHeight.
            bodyRadiusValue = charController.radius;
            bodyHeightValue = charController.height;
            UpdateControllerHeight();
            SetPlayerLayer();
        }

        public override void Destroy()
        {
            DestroyRagdoll();

            // A zero velocity makes SendSimulateMove send Move_Stop if the pawn was last reported
            // moving, so proxies do not keep extrapolating a pawn that is gone.
            if (IsMainChar)
            {
                SendSimulateMove(Vector3.zero, false);

                GameBase.EventCenter.Instance.Trigger<OnNetMainCharDestroy>(this);
            }

            base.Destroy();
        }

        public override void OnSerializeOwner(Util.RPCStreamParser serializer, SerializeState state)
        {
            // Set before the base call, so anything reached from it already sees the owner role.
            IsMainChar = true;

            base.OnSerializeOwner(serializer, state);

            bool isCanMove, isCanRot, isCanOperate;
            // The three flags must be read in the order the server writes them, after the base
            // payload.
            serializer.Out(out isCanMove).Out(out isCanRot).Out(out isCanOperate);
            IsCanMove = isCanMove;
            IsCanRot = isCanRot;
            IsCanOperate = isCanOperate;
        }

        public override void OnSerializeProxy(Util.RPCStreamParser serializer, SerializeState state)
        {
            // Marks the pawn as a proxy before the base reads its data.
            IsMainChar = false;

            base.OnSerializeProxy(serializer, state);

            Vector3 serRotation;
            float pitch;
            byte serCharMoveState, serPhyState;
            // The read order is rotation, pitch, move-state byte and physics-state byte, followed
            // by the three permission flags.
            serializer.Out(out serRotation).Out(out pitch).Out(out serCharMoveState).Out(out serPhyState);
            mSerRotation = serRotation;
            mRepPitch = pitch;
            // Restarts the 0.5 s blend in SyncTransformState, which moves from the current pose
            // toward these new targets.
            mRepTime = TimeSource.GetTime(ConstantTable.ayn(93168) != 0);
            MoveParam.moveState = (CharMoveState)serCharMoveState;
            MoveParam.phyState = (PhysicsState)serPhyState;

            // Called after the move state is applied, so a proxy that is crouching gets the
            // shorter capsule.
            UpdateControllerHeight();

            bool isCanMove, isCanRot, isCanOperate;
            serializer.Out(out isCanMove).Out(out isCanRot).Out(out isCanOperate);
            IsCanMove = isCanMove;
            IsCanRot = isCanRot;
            IsCanOperate = isCanOperate;
        }

        /// <summary>
        /// The body takes only yaw and roll. Pitch is stored in MoveParam.Pitch, and only in first
        /// view; in third view it is zeroed so that nothing further tilts by it.
        /// </summary>
        public override void FaceRotation(Vector3 eulerAngles)
        {
            Transform.localEulerAngles = new Vector3(0, eulerAngles.y, eulerAngles.z);

            if (FirstView)
            {
                MoveParam.Pitch = eulerAngles.x;
            }
            else
            {
                MoveParam.Pitch = 0;
            }
        }

        /// <summary>
        /// Snaps pitch values that fall in either of two bands from ConstantTable to a fixed value
        /// for that band, and always removes roll.
        /// </summary>
        public override Vector3 LimitCameraView(Vector3 eulerAngles)
        {
            if (eulerAngles.x > ConstantTable.nif(93180) && eulerAngles.x < ConstantTable.nif(93184))
            {
                eulerAngles.x = ConstantTable.nif(93188);
            }
            else if (eulerAngles.x <= ConstantTable.nif(93192) && eulerAngles.x > ConstantTable.nif(93196))
            {
                eulerAngles.x = ConstantTable.nif(93200);
            }

            eulerAngles.z = 0;

            return eulerAngles;
        }

        public override Vector3 GetPunchViewAngle()
        {
            // Adds the head-sway offset, so recoil aim and sway combine.
            return (base.GetPunchViewAngle() + mPreShoot);
        }

        /// <summary>
        /// Works out the view direction by briefly adding pitch, the punch and the sway to the
        /// transform's local Euler angles, reading forward and restoring the angles. Without the
        /// restore, the body would stay pitched.
        /// </summary>
        public override Vector3 GetViewDirection(Vector3 inPunchAngle)
        {
            Vector3 temp = base.transform.localEulerAngles;
            base.transform.localEulerAngles += new Vector3(MoveParam.Pitch, 0, 0) + inPunchAngle + mPreShoot;
            Vector3 ret = base.transform.forward;
            base.transform.localEulerAngles = temp;

            return ret;
        }

        /// <summary>
        /// Clears the jump input after 0.1 s, but only if the pawn is back on the ground. Otherwise
        /// OnLand clears it when the landing happens.
        /// </summary>
        public IEnumerator EndJump()
        {
            yield return new WaitForSeconds(0.1f);

            if (MoveParam.phyState == PhysicsState.Ground)
            {
                CharMotor.inputJump = false;
            }
        }

        /// <summary>
        /// Only the owned pawn can jump, and only while alive and allowed to operate. Proxies jump
        /// through replayed segments instead.
        /// </summary>
        public void Jump()
        {
            if (IsMainChar)
            {
                if (IsDead() || IsCanOperate == false)
                {
                    return;
                }
            }
            else
            {
                return;
            }

            if (!IsDead())
            {
                if (CharMotor != null)
                {
                    // A jump already held is not restarted. StopCoroutine by name works here
                    // because EndJump is also started by name, so only one timer runs at a time.
                    if (!CharMotor.inputJump)
                    {
                        StopCoroutine("EndJump");
                        StartCoroutine("EndJump");

                        CharMotor.inputJump = true;
                    }
                }
            }
        }

        /// <summary>
        /// Enters the Land physics state and starts the landing dip in UpdateCameraHeight. The dip
        /// begins in the lowering phase.
        /// </summary>
        public void OnLand()
        {
            MoveParam.phyState = PhysicsState.Land;

            mLanding = true;
            mLandRising = false;
            CharMotor.inputJump = false;
        }

        private void EndLand()
        {
            MoveParam.phyState = PhysicsState.Ground;
        }

        private void BeginJump()
        {
            MoveParam.phyState = PhysicsState.Jump;
        }

        /// <summary>
        /// Only the owned pawn, alive, allowed to operate and not mid-jump, can crouch. A second
        /// call while already crouched does nothing, so the eye curve is not restarted.
        /// </summary>
        public void StartCrouch()
        {
            if (IsMainChar)
            {
                if (IsDead() || IsCanOperate == false 
                    || MoveParam.phyState == PhysicsState.Jump)
                {
                    return;
                }
            }
            else
            {
                return;
            }

            if (MoveParam.moveState == CharMoveState.Crouch)
            {
                return;
            }

            MoveParam.moveState = CharMoveState.Crouch;

            // A new curve is built on each crouch, so the eye always lowers from standHeight over
            // one second, whatever its current height.
            mAdjustCrouchCurve = new AnimationCurve();
            int first = mAdjustCrouchCurve.AddKey(0.0f, standHeight);
            mAdjustCrouchCurve.AddKey(1.0f, crouchHeight);
            mAdjustCrouchBeginTime = TimeSource.GetTime(ConstantTable.ayn(93264) != 0);

            UpdateControllerHeight();
        }

        /// <summary>
        /// StopCrouch has no owner or state guard. The eye then rises in UpdateCameraHeight,
        /// because the curve is applied only while crouched.
        /// </summary>
        public void StopCrouch()
        {
            if (MoveParam.moveState == CharMoveState.Crouch)
            {
                MoveParam.moveState = CharMoveState.Stand;
            }

            UpdateControllerHeight();
        }

        public void OnWeaponReady(NetWeapon weapon)
        {
            // Weapons already in the list are ignored, so the UI refresh runs once per new weapon.
            if (CarryWeapons.IndexOf(weapon) < 0)
            {
                CarryWeapons.Add(weapon);

                if (IsMainChar)
                {
                    // A failure in the weapon UI is logged and not thrown, so the weapon stays
                    // registered.
                    try
                    {
                        if (BehaviourLocator<PvpWeaponView, PVPWeaponBhvr>.GetInstance() != null)
                        {
                            BehaviourLocator<PvpWeaponView, PVPWeaponBhvr>.GetInstance().RefreshWeapons();
                        }
                    }
                    catch (System.Exception err)
                    {
                        UnityEngine.Debug.LogError("PVPWeaponBhvr.BhvrInstance.TestAddWeapon err: " + err.ToString());
                    }
                }
            }
        }

        public override bool FirstView
        {
            get
            {
                return firstViewFlag;
            }
            // The flag is mirrored onto the model's animation handler, which needs it when one is
            // present.
            set
            {
                firstViewFlag = value;

                AnimEventHandler animEvent = GetAnimEventHandler();
                if (animEvent != null)
                {
                    animEvent.FirstView = firstViewFlag;
                }
            }
        }

        public override void ShowObj(bool show)
        {
            pawnModel.ShowBody(show);

            // A living pawn that is being hidden keeps its raycast state. Showing stops raycasts
            // being ignored, and hiding a dead pawn makes them ignored.
            if (show || IsDead())
            {
                IgnoreRaycast(show?false:true);
            }
        }

        public override void IgnoreRaycast(bool ignore)
        {
            // Unity's overloaded equality makes this true for a component that has been destroyed.
            if (this == null)
            {
                return;
            }
            base.IgnoreRaycast(ignore);
			
			pawnModel.IgnoreRaycast(ignore);
			
            //调整层级
            if (ignore)
            {
                if (Transform.gameObject.layer != LayerDefine.SCENE)
                {
                    savedLayer = Transform.gameObject.layer;
                }
            }
            Transform movingTr = base.gameObject.transform;
            if (movingTr != null)
            {
                // Colliders on this object that are on the saved layer move to SCENE while
                // ignored, and colliders on SCENE move back to the saved layer otherwise.
                Collider[] cols = movingTr.GetComponents<Collider>();
                for (int i = 0; i < cols.Length; i++)
                {
                    Collider collider = cols[i];
                    if (ignore)
                    {
                        if (collider.gameObject.layer == savedLayer)
                        {
                            collider.gameObject.layer = LayerDefine.SCENE;
                        }
                    }
                    else
                    {
                        if (collider.gameObject.layer == LayerDefine.SCENE)
                        {
                            collider.gameObject.layer = savedLayer;
                        }
                    }
                }
                movingTr = movingTr.parent;
            }
        }

        public void RefreshWeapVisibility()
        {
            if (Weapon != null)
            {
                Weapon.RefreshVisibility();
            }
        }

        public void RefreshView()
        {
            // A dead pawn is always shown in third view. A living owner uses
            // NetPlayerCmd.Instance.IsBehindView, and a proxy is never in first view.
            FirstView = IsDead() ? false : (IsMainChar ? NetPlayerCmd.Instance.IsBehindView : false);
            // The body is hidden only for a living pawn in first view. A dead one follows
            // IsDeadShowModel.
            ShowObj(IsDead() ? IsDeadShowModel() : (FirstView ? false : true));
            RefreshWeapVisibility();
        }

        /// <summary>
        /// Crouching sets the height to 0.75 of BodyHeight and the center to 0.6 of that height.
        /// For BodyHeight 2: crouched, height 1.5 and center 0.9 give a capsule from 0.15 to 1.65;
        /// standing, height 2 and center 1 give 0 to 2.
        /// </summary>
        protected void UpdateControllerHeight()
        {
            if (MoveParam.moveState == CharMoveState.Crouch)
            {
                charController.height = BodyHeight * 0.75f;
                charController.center = new Vector3(charController.center.x,
                    charController.height * 0.6f, charController.center.z);
            }
            else
            {
                charController.height = BodyHeight;
                charController.center = new Vector3(charController.center.x,
                    charController.height * 0.5f, charController.center.z);
            }
        }

        /// <summary>
        /// Runs the eye height through three phases. When not landing, it eases up toward
        /// standHeight and the bob decays. During the dip, it is scaled down each frame and the bob
        /// grows by the amount it dropped. When rising, it eases back and ends the landing once it
        /// reaches standHeight.
        /// </summary>
        protected void UpdateCameraHeight()
        {
            float currentTime = TimeSource.GetTime(ConstantTable.ayn(93340) != 0);
            float deltaTime = TimeSource.GetDeltaTime(ConstantTable.ayn(93344) != 0);
            float blend;

            if (!mLanding)
            {
                blend = Mathf.Min(ConstantTable.nif(93348), ConstantTable.nif(93352) * deltaTime);
                landBobAmount *= ConstantTable.nif(93356) - blend;
                eyeHeight = Mathf.Min(eyeHeight + (standHeight - eyeHeight) * blend, standHeight);
            }
            else if (mLandRising)
            {
                blend = Mathf.Min(ConstantTable.nif(93360), ConstantTable.nif(93364) * deltaTime);
                eyeHeight = Mathf.Min(eyeHeight + (standHeight - eyeHeight) * ConstantTable.nif(93368) * blend, standHeight);
                landBobAmount *= ConstantTable.nif(93372) - blend;

                if (eyeHeight >= standHeight)
                {
                    mLanding = false;
                    mLandRising = false;
                    eyeHeight = standHeight;
                }
            }
            else
            {
                blend = Mathf.Min(ConstantTable.nif(93384), ConstantTable.nif(93388) * deltaTime);
                float lastEyeHeight = eyeHeight;
                eyeHeight = Mathf.Min(eyeHeight * (ConstantTable.nif(93392) - ConstantTable.nif(93396) * blend), standHeight);
                landBobAmount += ConstantTable.nif(93400) * (lastEyeHeight - eyeHeight);

                // The dip turns into the rise when the eye falls below a fraction of standHeight
                // or when the bob passes a limit, both taken from ConstantTable. The eye then
                // snaps to a set fraction of standHeight.
                if (eyeHeight < ConstantTable.nif(93404) * standHeight || landBobAmount > ConstantTable.nif(93408))
                {
                    mLandRising = true;
                    eyeHeight = ConstantTable.nif(93416) * standHeight;
                }
            }

            // The crouch curve is applied after the landing phases and overrides them while the
            // pawn is crouched.
            if (MoveParam.moveState == CharMoveState.Crouch && mAdjustCrouchCurve != null)
            {
                eyeHeight = mAdjustCrouchCurve.Evaluate(currentTime - mAdjustCrouchBeginTime);
            }
        }

        /// <summary>
        /// Proxies snap to the height for their state without easing, because they have no landing
        /// dip.
        /// </summary>
        protected void ResetCameraHeight()
        {
            if (MoveParam.moveState == CharMoveState.Crouch)
            {
                eyeHeight = crouchHeight;
            }
            else
            {
                eyeHeight = standHeight;
            }
        }

        /// <summary>
        /// Damped spring for the sway: the offset moves by its rate, the rate is damped (with a
        /// floor on the factor) and pulled back toward zero offset, and then each axis of the
        /// offset is clamped to ConstantTable bounds.
        /// </summary>
        protected void UpdateHeadSway()
        {
            float deltaTime = TimeSource.GetDeltaTime(ConstantTable.ayn(93428) != 0);
            mPreShoot += mCurShoot * deltaTime;

            float damping = ConstantTable.nif(93432) - mAngleSpeed * deltaTime;
            if (damping < ConstantTable.nif(93436))
            {
                damping = ConstantTable.nif(93440);
            }
            mCurShoot *= damping;

            float spring = Mathf.Clamp(mAngleP * deltaTime, ConstantTable.nif(93444), ConstantTable.nif(93448));
            mCurShoot -= mPreShoot * spring;

            mPreShoot.x = Mathf.Clamp(mPreShoot.x, ConstantTable.nif(93452), ConstantTable.nif(93456));
            mPreShoot.y = Mathf.Clamp(mPreShoot.y, ConstantTable.nif(93460), ConstantTable.nif(93464));
            mPreShoot.z = Mathf.Clamp(mPreShoot.z, ConstantTable.nif(93468), ConstantTable.nif(93472));
        }

        protected void UpdateMovement()
        {
            float realtimeSinceStartup = TimeSource.GetTime(ConstantTable.ayn(93476) != 0);
            float timeDelta = TimeSource.GetDeltaTime(ConstantTable.ayn(93480) != 0);

            // Only the owned pawn runs the motor from input here. Proxies are moved by
            // MoveRepSimulate.
            if (IsMainChar)
            {
                //NetMainChar独有
                ResetDeadOffset();

                UpdateCameraHeight();
                UpdateHeadSway();

                Vector3 oldPos = this.Position;
                Vector3 vel = GetVelocity();
                // The motor is fed the stored velocity, and after UpdateFunction that velocity is
                // replaced by the horizontal distance actually moved divided by the delta. This
                // way, a blocked move reports zero speed to SimMove.
                CharMotor.inputMoveDirection = vel;
                IsMoving = vel.sqrMagnitude > 0;
                CharMotor.UpdateFunction(timeDelta);
                if (!IsDead())
                {
                    // The guard prevents division by zero on a frame with no elapsed time. In that
                    // case the previous velocity is kept.
                    if (timeDelta > 0.000001f)
                    {
                        Vector3 tmp = (Position - oldPos) / timeDelta;
                        tmp.y = 0.0f;
                        SetVelocity(tmp);
                    }
                }

                // Picks one of two camera animation settings, depending on whether squared
                // horizontal speed is above a ConstantTable threshold.
                if (GetVelocity().sqrMagnitude > ConstantTable.nif(93496))
                {
                    GameBase.Cameras.PlayMainCameraAnim(StringTable.ays(45112), ConstantTable.ayn(93500) != 0, ConstantTable.ayn(93504));
                }
                else
                {
                    GameBase.Cameras.PlayMainCameraAnim(StringTable.ays(45112), ConstantTable.ayn(93508) != 0, ConstantTable.ayn(93512));
                }
            }
            else
            {
                ResetCameraHeight();
            }

            if (!IsDead())
            {
                if (mAddingImpulseTime > 0)
                {
                    // During the impulse window the pawn moves horizontally by mImpulseDir × delta
                    // and to the curve's Y, through the controller so that collisions still stop
                    // it.
                    if (realtimeSinceStartup <= mAddingImpulseTime + mMaxAddingImpulseTime)
                    {
                        float curTime = realtimeSinceStartup - mAddingImpulseTime;
                        Vector3 targetPos = this.Position;
                        targetPos += mImpulseDir * timeDelta;
                        targetPos = new Vector3(targetPos.x, mImpulseCurve.Evaluate(curTime), targetPos.z);
                        CollisionFlags flags = charController.Move(targetPos - this.Position);
                    }
                    else
                    {
                        mAddingImpulseTime = 0;
                    }
                }
            }
        }

        protected void ResetDeadOffset()
        {
            // Drops any vertical part of the stored velocity, and clears all of it while dead, so
            // a dead owner sends and applies no movement.
            velocity.y = 0.0f;

            if (IsDead())
            {
                velocity = Vector3.zero;
            }
        }

        public override Vector3 GetEyePosition()
        {
            return (Position + new Vector3(0, eyeHeight, 0));
        }

        protected void ApplyHitRagdoll(uint instigatorId, HitBoxPos pos, Vector3 dir, int weaponTypeId)
        {
            // The ragdoll is moved to the draggable-ragdoll layer. Its root is kept so
            // DestroyRagdoll can remove it on respawn or destroy.
            RagdollData ragdoll = pawnModel.CreateRagdoll();

            ragdollObj = ragdoll.RagdollObj;
            EngineUtil.ChangeLayer(ragdollObj, LayerDefine.DRAG_RAGDOLL);

            // A hit with no valid body part pushes the head.
            if (pos == HitBoxPos.Invalid)
            {
                pos = HitBoxPos.Head;
            }

            int dieImpulseRatio = ConstantTable.ayn(93544);
            Vector3 verticalDir = dir;
            // Only the first rigidbody whose HitBoxFlag matches the hit part gets a force. If none
            // matches, the ragdoll just falls.
            foreach (Rigidbody rig in ragdoll.RigibodyList)
            {
                HitBoxFlag flag = rig.GetComponent<HitBoxFlag>();
                if (flag != null && flag.Pos == pos)
                {
                    float upwardOffset = ConstantTable.nif(93548);
                    verticalDir += Vector3.up * upwardOffset;
                    // The direction is lifted by a ConstantTable offset and then turned into the
                    // rigidbody's local space, because AddVerticalForceAtleast300Millisecond
                    // applies it with AddRelativeForce.
                    verticalDir = rig.transform.InverseTransformDirection(verticalDir);
                    Coroutine atleast300Delay = StartCoroutine(AddVerticalForceAtleast300Millisecond(verticalDir * dieImpulseRatio, rig));

                    break;
                }
            }
        }

        protected void DestroyRagdoll()
        {
            if (ragdollObj != null)
            {
                // The one-argument Destroy is Unity's object destroy, not this class's
                // parameterless override. Setting the field to null lets OnAlive and Destroy call
                // this again safely.
                Destroy(ragdollObj);
                ragdollObj = null;
            }
        }

        /// <summary>
        /// Applies the same impulse once per frame until 0.3 s have passed, so the total force
        /// depends on frame rate. At 60 fps that is about 18 impulses.
        /// </summary>
        IEnumerator AddVerticalForceAtleast300Millisecond(Vector3 dir, Rigidbody r)
        {
            float initTime = TimeSource.GetTime(ConstantTable.ayn(237131) != 0);

            while ((TimeSource.GetTime(ConstantTable.ayn(237143) != 0) - initTime) < 0.3f)
            {
                r.AddRelativeForce(dir, ForceMode.Impulse);

                yield return new WaitForEndOfFrame();
            }
        }

        public override void OnDead()
        {
            // Turns off the controller and moves the pawn onto the skeleton layer, so it no longer
            // blocks movement.
            EnableCollider(false);

            if (Weapon != null)
            {
                Weapon.OnInstigatorDead();
            }

            // Switches to third view, with the body shown according to IsDeadShowModel.
            RefreshView();

            AnimEventHandler animEvent = GetAnimEventHandler();
            if (animEvent != null)
            {
                animEvent.PlayPlayerSound(SoundType.Death);
            }
            
            //取消击杀的连续击杀
            if (BehaviourLocator<PvpComboKillView, PVPComboKillBhvr>.GetInstance() != null)
            {
                if (this.IsMainChar)
                {
                    BehaviourLocator<PvpComboKillView, PVPComboKillBhvr>.GetInstance().ComboKillCount = 0;   
                }
            }

            if (IsMainChar)
            {
                EventCenter.Instance.Trigger<OnNetMainCharDead>(new object[1]);
            }
        }

        public override void OnAlive()
        {
            // The ragdoll is removed before the collider is restored, and the view is refreshed,
            // so the living body shows again.
            DestroyRagdoll();

            EnableCollider(true);

            RefreshView();
            if (IsMainChar)
            {
                EventCenter.Instance.Trigger<OnNetMainCharALive>(new object[1]);
            }
        }

        /// <summary>
        /// Disabling moves the pawn to the skeleton layer, and enabling puts it back on the normal
        /// player-move layer.
        /// </summary>
        public void EnableCollider(bool enable)
        {
            if (charController != null)
            {
                charController.enabled = enable;
            }

            if (!enable)
            {
                gameObject.layer = LayerDefine.NET_PLAYER_SKELETON;
            }
            else
            {
                SetPlayerLayer();
            }
        }

        protected void SetPlayerLayer()
        {
            gameObject.layer = LayerDefine.NET_PLAYER_MOVE;
        }

        public override void TakeDamage(DamageInfo param)
        {
            // Only the wound animation plays here. Damage numbers are shown through
            // RPC_AC_DisplayDamage.
            if (playerAnim != null)
            {
                playerAnim.PlayWound();
            }
        }

        public override AnimEventHandler GetAnimEventHandler()
        {
            return (pawnModel.GetAnimEventHandler());
        }

        /// <summary>
        /// Each fire variant pairs its animation with a weapon effect: PlayFire with Ray, PlayFire2
        /// with Bullit, PlayFire3 with Mine and PlayLoopFire with Lava.
        /// </summary>
        public override void PlayFire()
        {
            if (playerAnim != null)
            {
                playerAnim.PlayFire();
            }

            AnimEventHandler animEvent = GetAnimEventHandler();
            if (animEvent != null)
            {
                animEvent.PlayWeaponEffect(EffectType.Ray);
            }
        }

        public override void PlayFire2()
        {
            if (playerAnim != null)
            {
                playerAnim.PlayFire2();
            }

            AnimEventHandler animEvent = GetAnimEventHandler();
            if (animEvent != null)
            {
                animEvent.PlayWeaponEffect(EffectType.Bullit);
            }
        }

        public override void PlayFire3()
        {
            if (playerAnim != null)
            {
                playerAnim.PlayFire3();
            }

            AnimEventHandler animEvent = GetAnimEventHandler();
            if (animEvent != null)
            {
                animEvent.PlayWeaponEffect(EffectType.Mine);
            }
        }

        public override void PlayLoopFire()
        {
            if (playerAnim != null)
            {
                playerAnim.PlayLoopFire();
            }

            AnimEventHandler animEvent = GetAnimEventHandler();
            if (animEvent != null)
            {
                animEvent.PlayWeaponEffect(EffectType.Lava);
            }
        }

        /// <summary>
        /// Reload, prepare and finish only forward to PlayerAnim and do nothing when it is missing.
        /// </summary>
        public override void PlayReload(bool isLoop, bool isStop)
        {
            if (playerAnim != null)
            {
                playerAnim.PlayReload(isLoop, isStop);
            }
        }

        public override void PlayPrepare(bool isKeepPrepareState)
        {
            if (playerAnim != null)
            {
                playerAnim.PlayPrepare(isKeepPrepareState);
            }
        }

        public override void PlayFinish()
        {
            if (playerAnim != null)
            {
                playerAnim.PlayFinish();
            }
        }

        protected void SyncTransformState()
        {
            float time = TimeSource.GetTime(ConstantTable.ayn(93600) != 0);
            float timeDelta = TimeSource.GetDeltaTime(ConstantTable.ayn(93604) != 0);

            if (IsMainChar)
            {
                // Position and rotation are sent together, at most once every 0.2 s, and each only
                // when it has changed.
                if (time > mNextPosSendTime)
                {
                    mNextPosSendTime = time + 0.2f;

                    if (mSendPos != Position)
                    {
                        mSendPos = Position;
                        SendPos(Position);
                    }

                    Vector3 angles = Transform.eulerAngles;
                    // Values are compared as truncated integers, so changes smaller than a degree
                    // are not sent. For example, yaw 90.2 and 90.7 both count as 90. Only yaw and
                    // pitch go out, as shorts.
                    int pitch = (int)MoveParam.Pitch;
                    if ((int)angles.x != mSerX 
                        || (int)angles.y != mSerY 
                        || (int)angles.z != mSerZ
                        || mSerPitch != pitch)
                    {
                        mSerPitch = pitch;
                        mSerX = (int)angles.x;
                        mSerY = (int)angles.y;
                        mSerZ = (int)angles.z;
                        SendRot((short)angles.y, (short)MoveParam.Pitch);
                    }
                }

                //状态
                if (mSendMoveState != MoveParam.moveState || mSendPhysiState != MoveParam.phyState)
                {
                    SendMoveState(MoveParam.moveState, MoveParam.phyState);
                    mSendMoveState = MoveParam.moveState;
                    mSendPhysiState = MoveParam.phyState;
                }
            }
            else
            {
                // The blend factor grows from 0 to 1 over 0.5 s after the data arrives, and each
                // frame lerps from the current pose. Convergence therefore speeds up: at 0.25 s, t
                // is 0.5, and from 0.5 s on the pose snaps to the target.
                float deltaTime = time - mRepTime;
                float t = Mathf.Clamp01(deltaTime / 0.5f);

                Vector3 orgEuler = Rotation.eulerAngles;
                if (orgEuler != mSerRotation)
                {
                    // LerpAngle takes the short way across 0/360, so a turn from 350 to 10 passes
                    // through 0.
                    orgEuler = new Vector3(Mathf.LerpAngle(orgEuler.x, mSerRotation.x, t),
                        Mathf.LerpAngle(orgEuler.y, mSerRotation.y, t),
                        Mathf.LerpAngle(orgEuler.z, mSerRotation.z, t));
                    Rotation = Quaternion.Euler(orgEuler);
                }

                if (MoveParam.Pitch != mRepPitch)
                {
                    MoveParam.Pitch = Mathf.LerpAngle(MoveParam.Pitch, mRepPitch, t);
                }
            }
        }

        protected void SyncPhysicsState()
        {
            // The owned pawn reports its movement, and proxies replay what the server sent.
            if (IsMainChar)
            {
                SimMove();
            }
            else
            {
                MoveRepSimulate();
            }
        }

        private void SimMove()
        {
            int isJump = 0;

            if (!CharMotor.inputJump)
            {
                // A jump is reported while the jump input is held or while the physics state is
                // still Jump.
                isJump = ((MoveParam.phyState == PhysicsState.Jump) == true) ? 1 : 0;
            }
            else
            {
                isJump = 1;
            }

            Vector3 velocity = GetVelocity();
            // Horizontal speed comes from the measured velocity, and vertical speed from the
            // controller itself, so rising and falling are sent too.
            velocity.y = CharController.velocity.y;

            SendSimulateMove(velocity, isJump == 1 ? true : false);
        }

        /// <summary>
        /// Spends this frame's delta across queued segments, oldest first. An open segment (Time 0)
        /// is extrapolated with its velocity for the whole remaining delta. A closed one is run
        /// only up to its Time, then removed, and any delta left over carries on to the next
        /// segment.
        /// </summary>
        private void MoveRepSimulate()
        {
            float time = TimeSource.GetDeltaTime(ConstantTable.ayn(93628) != 0);

            while (time > ConstantTable.nif(93664))    
            {
                if (mMoveDataList.Count == 0)
                {
                    break;
                }

                MoveData moveData = mMoveDataList[0];

                // The open tail has no end yet, so all of the frame goes into it, and LocalTime
                // keeps counting even past a duration that a later Move_Update may give.
                if (moveData.Time == 0)
                {
                    //如果刚收到数据，发送消息时候坐标应该已经是最新的，因为当时Move还没有执行
                    if (moveData.IsJustMove)
                    {
                        moveData.IsJustMove = false;
                        if (Position != moveData.Pos)
                        {
                            Position = moveData.Pos;
                        }
                    }

                    moveData.LocalTime += time;
                    SimulateMove(moveData.Velocity, time, moveData.IsJump);

                    time -= time;
                }
                else
                {
                    if (moveData.LocalTime + time >= moveData.Time)
                    {
                        // This is the part of the segment not yet simulated. For example, with
                        // Time 0.30 and LocalTime 0.25, only 0.05 s is simulated here, and 0.05 is
                        // taken off the frame delta. A segment already run past its Time takes
                        // nothing.
                        float framreDt = moveData.Time - moveData.LocalTime;
                        if (framreDt > 0)
                        {
                            SimulateMove(moveData.Velocity, framreDt, moveData.IsJump);
                        }

                        // A stopped segment is given an extra 0.3 s at zero velocity, so the motor
                        // can settle any leftover motion.
                        if (moveData.IsStopped)
                        {
                            SimulateMove(Vector3.zero, 0.3f, false);
                        }

                        // Non-jump segments snap to the server position when the segment stopped
                        // or drifted more than 1 m. Jump segments never snap, so an arc in flight
                        // is not cut short.
                        if (!moveData.IsJump)
                        {
                            //由于这里状态可能波动，不做差值同步
                            if (moveData.IsStopped || (Vector3.Distance(Position, moveData.Pos) > 1.0f))
                            {
                                if (Position != moveData.Pos)
                                {
                                    Position = moveData.Pos;
                                }
                            }
                        }
                            
                        // Only the time actually simulated is removed from the frame delta. For
                        // example, a delta of 0.016 on a segment with 0.01 left leaves 0.006 for
                        // the next one.
                        time -= Mathf.Max(framreDt, 0f);
                        mMoveDataList.RemoveAt(0);
                    }
                    else
                    {
                        moveData.LocalTime += time;
                        SimulateMove(moveData.Velocity, time, moveData.IsJump);

                        time -= time;
                    }
                }
            }
        }

        private void SimulateMove(Vector3 velocity, float deltaTime, bool isJump)
        {
            // A jump moves the controller directly by velocity × delta and does not go through the
            // motor.
            if (isJump)
            {
                velocity *= deltaTime;
                SetVelocity(velocity);

                CollisionFlags flags = CharController.Move(velocity);
                CharMotor.inputJump = false;
            }
            else
            {
                // Dead proxies are held in place, though the motor still runs so its state stays
                // current.
                if (IsDead())
                {
                    velocity = Vector3.zero;
                }

                SetVelocity(velocity);

                CharMotor.inputJump = false;
                CharMotor.inputMoveDirection = velocity;
                IsMoving = velocity.sqrMagnitude > 0;

                // Very small deltas skip the motor update.
                if (deltaTime > 0.000001f)
                {
                    CharMotor.UpdateFunction(deltaTime);
                }
            }
        }

        public override void Tick()
        {
            // The delta is read before the base tick, and only the prop box uses it.
            float deltaTime = TimeSource.GetDeltaTime(ConstantTable.ayn(93684) != 0);

            base.Tick();

            // Movement runs before the sync steps, so the values they send and blend come from
            // this frame's motion.
            UpdateMovement();

            SyncTransformState();

            SyncPhysicsState();

            propItems.Tick(deltaTime);
        }

        public void SendPos(Vector3 pos)
        {
            CallServer(PRCFuncProtocol.Play_AL_UpdatePos, pos);
        }

        public void SendRot(short rotY, short pitch)
        {
            CallServer(PRCFuncProtocol.Play_AL_UpdateRotY, rotY, pitch);
        }

        public void SendMoveState(CharMoveState moveState, PhysicsState phyState)
        {
            CallServer(PRCFuncProtocol.Play_AL_UpdateMoveState, (byte)moveState, (byte)phyState);
        }

        public void SendSimulateMove(Vector3 vel, bool isJump)
        {
            float currentTime = TimeSource.GetTime(ConstantTable.ayn(93732) != 0);
            // Each axis is quantized by truncation so that comparisons ignore tiny jitter. The raw
            // velocity is still what gets sent.
            Vector3 tempv = new Vector3((int)(vel.x * ConstantTable.nif(93736)) / ConstantTable.nif(93740),
                (int)(vel.y * ConstantTable.nif(93744)) / ConstantTable.nif(93748), (int)(vel.z * ConstantTable.nif(93752)) / ConstantTable.nif(93756));

            // From rest, only a quantized velocity that is not zero sends Move_Start. The server
            // relays it to proxies as a new open segment.
            if (mLastVelocity == Vector3.zero)
            {
                if (tempv != Vector3.zero)
                {
                    CallServer(PRCFuncProtocol.Play_AL_Move_Start, vel, Position, isJump);
                    mLastRepMoveTime = currentTime;
                    mLastVelocity = tempv;
                }
            }
            else if (tempv == Vector3.zero)
            {
                // On stopping, the elapsed time since the last send goes out. The receiver uses it
                // as the duration of the segment being closed.
                CallServer(PRCFuncProtocol.Play_AL_Move_Stop, currentTime - mLastRepMoveTime, Position);
                mLastRepMoveTime = currentTime;
                mLastVelocity = tempv;
            }
            else if ((tempv != mLastVelocity && currentTime > mLastRepMoveTime + ConstantTable.nif(93796))
                || (isJump && currentTime > mLastRepMoveJumpTime + 0.1f)
                || currentTime > mLastRepMoveTime + 1.0f)
            {
                CallServer(PRCFuncProtocol.Play_AL_Move_Update, currentTime - mLastRepMoveTime, vel, Position,
                    isJump);
                mLastRepMoveTime = currentTime;
                mLastVelocity = tempv;

                if (isJump)
                {
                    mLastRepMoveJumpTime = currentTime;
                }
            }
        }

        public void SendChangeWeapon(NetWeapon weapon)
        {
            // A null weapon sends nothing.
            if (weapon != null)
            {
                CallServer(PRCFuncProtocol.Play_AS_ChangeWeapon, weapon.ActorId);
            }
        }

        public void SendRespawn()
        {
            CallServer(PRCFuncProtocol.Play_AS_Respawn);
        }

        public bool UseProp(int itemTypeId)
        {
            // An item type that is not in the box gives false, and nothing is sent.
            int propIndex = propItems.FindIndex(itemTypeId);
            if (propIndex != -1)
            {
                return UsePropByIndex(propIndex);
            }

            return false;
        }

        public bool UsePropByIndex(int propIndex)
        {
            // PropBox.Use is passed SendUseProp as its callback. That callback reports false for
            // both cooldown and cost, leaving those changes to RPC_AC_UsePropResult.
            return (propItems.Use(propIndex, SendUseProp));
        }

        protected bool SendUseProp(int propIndex, int itemTypeId, out bool isBeginCD, out bool isCostProp)
        {
            isBeginCD = false;
            isCostProp = false;

            // Without operate permission, no request is sent and the callback returns false.
            if (IsCanOperate)
            {
                CallServer(PRCFuncProtocol.Play_AS_UseProp, (byte)propIndex);

                return true;
            }

            return false;
        }

        public bool DropWeapon(bool isChangeWeapon)
        {
            if (Weapon != null)
            {
                // Only droppable weapons are dropped. True means the request was sent, not that
                // the server has confirmed it.
                if (Weapon.IsDroppable)
                {
                    Vector3 pos, dir;
                    ConcatCenterBullit(out pos, out dir);

                    CallServer(PRCFuncProtocol.Play_AS_DropWeapon, pos, dir, isChangeWeapon);
                    
                    return true;
                }
            }

            return false;
        }

        public bool PickupWeapon(NetWeaponDrop drop)
        {
            // A null drop gives false. Otherwise the request goes out with the same throw origin
            // and direction that DropWeapon uses.
            if (drop == null)
            {
                return false;
            }

            Vector3 pos, dir;
            ConcatCenterBullit(out pos, out dir);

            CallServer(PRCFuncProtocol.Play_AS_PickupWeapon, pos, dir, drop.ActorId);

            return true;
        }

        /// <summary>
        /// Places the origin at the eye, 0.2 along the body's right and 0.1 along the view's up,
        /// and makes the direction the unpunched view forward times 20. For example, an eye at
        /// (0,1.6,0) looking level along +z gives pos (0.2,1.7,0) and dir (0,0,20).
        /// </summary>
        private void ConcatCenterBullit(out Vector3 pos, out Vector3 dir)
        {
            Vector3 forward = GetViewDirection(Vector3.zero);
            Vector3 right = Transform.right;
            // In Unity's left-handed space, Cross(forward, right) points up. For forward +z and
            // right +x the result is (0,1,0).
            Vector3 up = Vector3.Cross(forward, right);
            Vector3 shootOffset = new Vector3(0.2f, 0.1f, 0);

            pos = GetEyePosition() + (right * shootOffset.x) + (up * shootOffset.y) + (forward * shootOffset.z);

            dir = forward * 20.0f;
        }    

        //接收服务器端方法
        protected virtual void __necabcf9456f655b8133caeb0(float initTime)
        {
            // Called from RPC_AC_BeginDelayRespawn. Only the owned pawn shows a prompt, and
            // proxies do nothing.
            if (IsMainChar)
            {
                BehaviourLocator<PvpPromptView, PVPPromptBhvr>.GetInstance().ShowBeginPrompt(initTime);
            }
        }

        protected virtual void __na8b1b4fe0930de4baff9b552(float initTime)
        {
            // Called from RPC_AC_BeginInvincilbe. The owner gets a prompt, while proxies play
            // flashing effects through a coroutine that does not depend on this component.
            if (IsMainChar)
            {
                BehaviourLocator<PvpPromptView, PVPPromptBhvr>.GetInstance().ShowSuperTimePrompt(initTime);
            }
            else
            {
                CoroutineUtil.StartCoroutine(InvincibleRoutine(initTime));
            }
        }

        protected IEnumerator InvincibleRoutine(float initTime)
        {
            // Waits a ConstantTable delay before the flashes start, and then plays FadeFlash and
            // LoopFlash together.
            yield return new WaitForSeconds(ConstantTable.nif(237171));

            AnimEventHandler animHander = GetAnimEventHandler();
            if (animHander != null)
            {
                animHander.PlayPlayerEffect(EffectType.FadeFlash);
                animHander.PlayPlayerEffect(EffectType.LoopFlash);

                // Schedules the DoFlash effect to stop near the end of the invincible time.
                CoroutineUtil.StartCoroutine(PlayerEffectRoutine(EffectType.DoFlash, initTime));
            }
        }

        protected IEnumerator PlayerEffectRoutine(EffectType type, float initTime)
        {
            // Stops the effect 3 s before initTime runs out, and never earlier than now. With
            // initTime 5 the stop waits 2 s. With initTime 2 it happens as soon as the coroutine
            // resumes.
            float tick = initTime - 3.0f;
            if (tick < 0)
            {
                tick = 0;
            }

            yield return new WaitForSeconds(tick);

            AnimEventHandler animHander = GetAnimEventHandler();
            if (animHander != null)
            {
                animHander.StopPlayerEffect(type);
            }
        }

        //--全部使用服务端确认，客户端验证方式
        public void RPC_AC_Move_Start(Vector3 vel, Vector3 pos, bool isJump)
        {
            // Opens a segment with Time 0, so MoveRepSimulate extrapolates it until an update or a
            // stop closes it. IsJustMove defaults to true, so the first frame snaps to pos.
            MoveData moveData = new MoveData();
            moveData.Velocity = vel;
            moveData.Pos = pos;
            moveData.Time = 0f;
            moveData.IsJump = isJump;
            mMoveDataList.Add(moveData);
        }

        public void RPC_AC_Move_Update(float lastMovePeriod, Vector3 vel, Vector3 pos, bool isJump)
        {
            // Closes the current tail by giving it its duration and end position, and then opens a
            // new segment that starts from the same position.
            if (mMoveDataList.Count > 0)
            {
                MoveData lastData = mMoveDataList[mMoveDataList.Count - 1];
                lastData.Pos = pos;
                lastData.Time = lastMovePeriod;
            }

            MoveData moveData = new MoveData();
            moveData.Velocity = vel;
            moveData.Pos = pos;
            moveData.Time = 0f;
            moveData.IsJump = isJump;

            mMoveDataList.Add(moveData);
        }

        public void RPC_AC_Move_Stop(float lastMovePeriod, Vector3 pos)
        {
            // Marks the tail as stopped with its final duration and position. With no segments
            // queued, the stop is ignored.
            if (mMoveDataList.Count > 0)
            {
                MoveData lastData = mMoveDataList[mMoveDataList.Count - 1];
                lastData.Pos = pos;
                lastData.Time = lastMovePeriod;
                lastData.IsStopped = true;
            }
        }

        public void RPC_AC_DisplayDamage(Vector3 hitPos, byte hitboxPos, int damage, bool isCriticalHit)
        {
            HitBoxPos pos = (HitBoxPos)hitboxPos;

            // The damage number is shown only when the hit point is in front of the main camera.
            if (GameBase.Cameras.CachedMainCamera.WorldToScreenPoint(hitPos).z > 0)
            {
                GameBase.ScoreFlashTool.ScoreMsgType scoreType = GameBase.ScoreFlashTool.ScoreMsgType.HitBox;
                // A head hit takes priority over a critical hit when both apply.
                if (pos == HitBoxPos.Head)
                {
                    scoreType = GameBase.ScoreFlashTool.ScoreMsgType.Head;
                }
                else if (isCriticalHit)
                {
                    scoreType = GameBase.ScoreFlashTool.ScoreMsgType.Critical;
                }
                else
                {
                    scoreType = GameBase.ScoreFlashTool.ScoreMsgType.HitBox;
                }
                
                GameBase.ScoreFlashTool.Push(damage.ToString(), hitPos, scoreType);
            }
        }

        public void RPC_AC_MainCharInjured(uint attackerId)
        {
            NetPawnBase attacker = GameLevel.GetNetActor(attackerId) as NetPawnBase;
            // Attackers that are not pawns are ignored, and errors from the radar UI are logged
            // instead of thrown.
            if (attacker != null)
            {
                //获得攻击者，被谁攻击
                try
                {
                    if (BehaviourLocator<PvpRadarView, PVPRadarBhvr>.GetInstance() != null)
                    {
                        BehaviourLocator<PvpRadarView, PVPRadarBhvr>.GetInstance().AddAttacker(attacker);
                    }
                }
                catch (System.Exception err)
                {
                    UnityEngine.Debug.LogError("PVPRadarBhvr.BhvrInstance.AddInjuredDirection err: " + err.ToString());
                }
            }
        }

        public void RPC_AC_PlayerDead(uint attackerId, byte hitboxPos, Vector3 traceDir, int weaponTypeId)
        {
            // An Invalid hitbox means this call is used for revival, so it clears the dead flag
            // and creates no ragdoll.
            if (hitboxPos == (byte)HitBoxPos.Invalid)
            {
                //重生时候调用处理
                SetDead(false);
                if (playerAnim != null)
                {
                    playerAnim.SetDead(false);
                }
            }
            else
            {
                SetDead(true);

                ApplyHitRagdoll(attackerId, (HitBoxPos)hitboxPos, traceDir, weaponTypeId);
            }
            
            //玩家被击杀时候替换快报信息
            BehaviourLocator<PvpScrollView, UISystem.PVPScrollBhvr>.GetInstance().AddKill(attackerId, weaponTypeId, this, hitboxPos);

            NetPlayerPawnBase killer = GameLevel.GetNetActor(attackerId) as NetPlayerPawnBase;
            if (killer != null && killer.IsMainChar)
            {
                BehaviourLocator<PvpComboKillView, PVPComboKillBhvr>.GetInstance().AddComboKill((uint)weaponTypeId, (HitBoxPos)hitboxPos);
            }
        }

        public void RPC_AC_PlayerAlive(int posPointId)
        {
            PosPointId = posPointId;
            // Ids of zero or less keep the current transform, as does a point the map cannot
            // resolve.
            if (PosPointId > 0)
            {
                Vector3 pos;
                Quaternion rot;
                if (Main.MapRef.ParsePosPoint(PosPointId, out pos, out rot))
                {
                    Position = pos;
                    Rotation = rot;
                }
            }

            SetAlive();

            if (playerAnim != null)
            {
                playerAnim.Respawn();
            }
        }

        public void RPC_AC_PlayerFirstBlood()
        {
            if (IsMainChar)
            {
                try
                {
                    // Both UI calls share one try block, so if the first throws, the prompt is
                    // skipped and the error is logged.
                    BehaviourLocator<PvpComboKillView, PVPComboKillBhvr>.GetInstance().IsBonusReady = true;  
                    BehaviourLocator<PvpPromptView, PVPPromptBhvr>.GetInstance().ShowBeginPrompt();
                }
                catch (System.Exception err)
                {
                    UnityEngine.Debug.LogError("PVPComboKillBhvr.BhvrInstance.ShowFirstBlood err: " + err.ToString());
                }
            }
        }

        public void RPC_AC_PlayerRevenge()
        {
            if (IsMainChar)
            {
                try
                {
                    // The same shared-try pattern as first blood, with the finished flag set
                    // before the prompt.
                    BehaviourLocator<PvpComboKillView, PVPComboKillBhvr>.GetInstance().IsFinished = true;
                    BehaviourLocator<PvpPromptView, PVPPromptBhvr>.GetInstance().ShowSuperTimePrompt();
                }
                catch (System.Exception err)
                {
                    UnityEngine.Debug.LogError("PVPComboKillBhvr.BhvrInstance.ShowFirstBlood err: " + err.ToString());
                }
            }
        }

        public void RPC_AC_BeginDelayRespawn(float initTime)
        {
            __necabcf9456f655b8133caeb0(initTime);
        }

        public void RPC_AC_BeginInvincilbe(float initTime)
        {
            __na8b1b4fe0930de4baff9b552(initTime);
        }

        public void RPC_AC_UsePropResult(byte propIndex, bool isBeginCD, bool isCountDown)
        {
            // The server's index is checked against the number of slots. The cooldown starts and
            // one item is used up only as the server reports.
            if (propIndex >= 0 
                && propIndex < propItems.Props.Length)
            {
                if (isBeginCD)
                {
                    propItems.Props[propIndex].BeginCD();
                }

                if (isCountDown)
                {
                    propItems.Props[propIndex].CostProp(1);
                }
            }
        }

        public void RPC_AC_ResetPropBox(int itemTypeId0, int count0, float maxCD0, 
            int itemTypeId1, int count1, float maxCD1, int itemTypeId2, int count2, float maxCD2)
        {
            // Exactly three slots are reset, each with its item, count and maximum cooldown, and
            // each with its current cooldown set to zero.
            propItems.Props[0].Init(itemTypeId0, count0);
            propItems.Props[0].MaxCD = maxCD0;
            propItems.Props[0].CurCD = 0;

            propItems.Props[1].Init(itemTypeId1, count1);
            propItems.Props[1].MaxCD = maxCD1;
            propItems.Props[1].CurCD = 0;

            propItems.Props[2].Init(itemTypeId2, count2);
            propItems.Props[2].MaxCD = maxCD2;
            propItems.Props[2].CurCD = 0;

            // The prop UI is refreshed only while it is active, and only through RefreshProp(0).
            if (BehaviourLocator<PvpPropView, UISystem.PVPPropBhvr>.GetInstance().isActive)
            {
                BehaviourLocator<PvpPropView, UISystem.PVPPropBhvr>.GetInstance().RefreshProp(0);
            }
        }
    }
}
