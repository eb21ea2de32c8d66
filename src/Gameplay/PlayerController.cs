/*
 * Turns player input into movement, facing and camera placement for a local player pawn.
 * viewProcess stores the move direction, speed scale and view rotation in ControlInput; look
 * deltas pass through the aim adjuster, then the auto-aimer, and the pitch is bounded afterwards.
 * Each frame, Update does several things in order: it applies a pending view reset flagged by the
 * pawn's PosPointId, sets velocity, turns the pawn to the camera anchor, copies the anchor onto
 * the shared camera root with view limits, punch and FOV, handles a jump request, and feeds the
 * crosshair and aim HUD states. LateUpdate then moves the anchor of the first- or third-person
 * mode, chosen by the pawn's FirstView flag. Init stores the pawn getter, creates both modes and
 * adds the aiming components.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using Gameplay;

namespace Gameplay
{
    /// <summary>
    /// Each camera mode owns one anchor Transform, on a GameObject created in its constructor.
    /// ApplyView moves that anchor from the controller's view rotation and the player's eye
    /// position.
    /// </summary>
    public abstract class CameraModeBase : ObClassBase
    {
        protected NetGame.PlayerControl.Controller controller;
        protected Transform rootTransform;

        public abstract void ApplyView();

        public CameraModeBase(NetGame.PlayerControl.Controller owner)
        {
            controller = owner;
            rootTransform = new GameObject(ToString()).transform;
        }

        /// <summary>
        /// The camera anchor.
        /// </summary>
        public Transform GetRootTransform()
        {
            return rootTransform;
        }
    }

    public sealed partial class ThirdPersonCameraMode : CameraModeBase
    {
        /// <summary>
        /// How far behind the player's eyes the camera sits.
        /// </summary>
        private const float BehindDistance = 3f;

        public ThirdPersonCameraMode(NetGame.PlayerControl.Controller owner) : base(owner) { }

        /// <summary>
        /// Turns the anchor to the view and puts it behind the player's eyes along the view.
        /// </summary>
        public override void ApplyView()
        {
            // Rotation is set before position so that rootTransform.forward is already the new
            // view direction. For example, eyes at (0, 1.6, 0) looking along +Z put the anchor at
            // (0, 1.6, -3).
            rootTransform.rotation = controller.InputData.viewRotation;
            var player = controller.GetPlayerFunc();
            // With no player only the rotation changes, and the anchor keeps its last position.
            if (player != null)
            {
                rootTransform.position = player.GetEyePosition() - rootTransform.forward * BehindDistance;
            }
        }
    }

    public sealed partial class FirstPersonCameraMode : CameraModeBase
    {
        public FirstPersonCameraMode(NetGame.PlayerControl.Controller owner) : base(owner) { }

        /// <summary>
        /// Turns the anchor to the view and puts it at the player's eyes.
        /// </summary>
        public override void ApplyView()
        {
            rootTransform.rotation = controller.InputData.viewRotation;
            var player = controller.GetPlayerFunc();
            if (player != null)
            {
                rootTransform.position = player.GetEyePosition();
            }
        }
    }
}

namespace Gameplay
{
    /// <summary>
    /// Shared input snapshot. viewProcess writes it; ApplyMovement, SyncViewPoint and the camera
    /// modes read it. viewRotation is the accumulated look rotation, not a per-frame delta.
    /// </summary>
    public sealed class ControlInput : ObClassBase
    {
        public Vector3 moveDirection;
        public float moveSpeed;
        public Quaternion viewRotation;

        public ControlInput() { }
    }
}

namespace NetGame.PlayerControl
{
    public class Controller : UnityEngine.MonoBehaviour, ObNPMemberBase, IInputProcessor
    {
        public Gameplay.ControlInput InputData { get { return inputData; } }

        /// <summary>
        /// This is the delegate given to Init. Every per-frame method calls it afresh and treats a
        /// null result as no player.
        /// </summary>
        public GetPlayerFunc GetPlayerFunc { get { return playerGetter; } }

        /// <summary>
        /// Returns firstPersonMode when FirstView is true. When there is no player, the
        /// third-person mode is returned.
        /// </summary>
        protected Gameplay.CameraModeBase GetCameraMode()
        {
            var o = GetPlayerFunc();
            if (o != null)
            {
                if (o.FirstView)
                    return firstPersonMode;
            }

            return thirdPersonMode;
        }

        public NetAutoAiming AutoAiming
        {
            get
            {
                return autoAimer;
            }
        }

        //------------------------------------
        protected GetPlayerFunc playerGetter;

        /// <summary>
        /// Both modes exist at once, and each keeps its own anchor. Only the mode GetCameraMode
        /// picks is moved, so the other anchor keeps its last pose until the view switches back.
        /// </summary>
        protected Gameplay.ThirdPersonCameraMode thirdPersonMode;
        protected Gameplay.FirstPersonCameraMode firstPersonMode;
        //------------------------------------

        //----------自动瞄准
        protected NetAutoAiming autoAimer;

        //辅助瞄准
        protected NetAimingAdjust aimingAdjuster;
        //---------------------------

        //---------------------------
        //数据
        protected Gameplay.ControlInput inputData = new Gameplay.ControlInput();

        //---------------------------

        //---------------------------
        //方法
        //---------------------------

        public void Init(GetPlayerFunc getPlayerFunc)
        {
            // The aim components are added to this controller's own GameObject, so each call to
            // Init adds another pair.
            playerGetter = getPlayerFunc;
            thirdPersonMode = new Gameplay.ThirdPersonCameraMode(this);
            firstPersonMode = new Gameplay.FirstPersonCameraMode(this);
            autoAimer = this.gameObject.AddComponent<NetAutoAiming>();
            aimingAdjuster = this.gameObject.AddComponent<NetAimingAdjust>();
        }

        public void Update()
        {
            if (GetCameraMode() == null)
            {
                return;
            }

            // SyncViewPoint runs before movement and facing, so a view forced from the pawn's
            // rotation is already in the anchor when SetRotation reads it.
            SyncViewPoint();

            ApplyMovement();

            // The anchor's pose here is the one left by the previous LateUpdate, or by
            // SyncViewPoint just above. LateUpdate moves it again after all Update calls.
            Transform camRoot = GetCameraMode().GetRootTransform();

            SetRotation(camRoot.eulerAngles);

            // Only the position is copied here. The rotation goes through LimitCameraView below,
            // so with no player the camera root keeps its old rotation.
            GameBase.Cameras.CachedCameraRootTransform.position = camRoot.position;

            var player = GetPlayerFunc();
            if (player != null)
            {
                // The punch angle is added before the limit, so the limit applies to the sum.
                GameBase.Cameras.CachedCameraRootTransform.localEulerAngles =
                    player.LimitCameraView(camRoot.eulerAngles + player.GetPunchViewAngle());

                float eyeFov = player.GetEyeFOV();
                // A FOV at or below the table threshold leaves the main camera's field of view as
                // it was.
                if (eyeFov > Gameplay.ConstantTable.nif(96088))
                    GameBase.Cameras.CachedMainCamera.fieldOfView = eyeFov;
            }

            // The jump request is read from the shared crosshair state, not from this controller's
            // input.
            if (Gameplay.CrosshairState.Instance.JumpRequested && player != null)
                player.Jump();

            UpdateCrosshair();
        }

        /// <summary>
        /// Writes what the HUD draws from the enemy under the player's crosshair: the aim tracking
        /// while auto-aim holds a target, and the auto-attack marker.
        /// </summary>
        protected void UpdateCrosshair()
        {
            var player = GetPlayerFunc();
            NetGame.NetPawnBase target = null;
            bool showIndicator = false;
            // target stays null and showIndicator false when the player is missing, dead or has no
            // weapon.
            if (player != null && !player.IsDead() && player.Weapon != null)
            {
                target = player.Weapon.GetAimingEnemyTarget() as NetGame.NetPawnBase;
                showIndicator = !player.Weapon.IsHideCrossHair;
            }
            // target can only be non-null when player passed the check above, so IsTeammate never
            // runs on a null player. A dead, invincible or teammate target does not count as an
            // enemy.
            bool enemy = target != null && !target.IsDead() && !target.IsInvincible && !player.IsTeammate(target);
            // Tracking is on only while the auto-aimer holds a target that is also an enemy.
            // Otherwise the position passed is Vector3.zero.
            Gameplay.AimState.Instance.Track(enemy && autoAimer != null && autoAimer.IsAimingTarget, enemy ? target.GetAutoAimPosition() : Vector3.zero);
            // Any aimed pawn is reported. The third flag is true when that pawn is not a live,
            // hittable enemy.
            Gameplay.CrosshairState.Instance.SetTarget(target != null, target != null ? target.Position : Vector3.zero, !enemy, showIndicator);
        }

        public void LateUpdate()
        {
            if (GetCameraMode() == null)
            {
                return;
            }

            // Anchors move after all Update calls, so the next Update reads this frame's view.
            GetCameraMode().ApplyView();
        }

        //设置受关心的位移
        protected void ApplyMovement()
        {
            NetGame.Player.NetPlayerPawnBase player = GetPlayerFunc();
            // When the player cannot move, SetVelocity is not called, so the pawn keeps whatever
            // velocity it was last given.
            if (player == null || player.IsDead() || player.IsCanMove == false)
            {
                return;
            }

            //根据返回值调整速度
            float speed = player.GetSpeed() * InputData.moveSpeed;
            // Input at or below the squared-length threshold gets the table speed instead.
            // Otherwise velocity is direction times GetSpeed times the input scale. For example,
            // direction (0,0,1), GetSpeed 5 and scale 0.5 give (0,0,2.5).
            if (InputData.moveDirection.sqrMagnitude <= Gameplay.ConstantTable.nif(96092))
            {
                speed = Gameplay.ConstantTable.nif(96096);
            }

            player.SetVelocity(InputData.moveDirection * speed);
        }

        protected void SyncViewPoint()
        {
            NetGame.Player.NetPlayerPawnBase player = GetPlayerFunc();
            if (player == null || player.IsDead())
            {
                return;
            }

            // A PosPointId above the table value marks a pending reset. The view snaps to the
            // pawn's rotation, the anchor is placed at once, and the id is reset so this happens
            // only once.
            if (player.PosPointId > Gameplay.ConstantTable.ayn(96100))
            {
                InputData.viewRotation = player.Rotation;
                GetCameraMode().ApplyView();
                player.PosPointId = Gameplay.ConstantTable.ayn(96104);
            }
        }

        protected void SetRotation(Vector3 eulerAngles)
        {
            NetGame.Player.NetPlayerPawnBase player = GetPlayerFunc();
            if (player == null || player.IsDead() || player.IsCanRot == false)
            {
                return;
            }

            // The pawn is given the anchor's euler angles as they stand, pitch and roll included.
            player.FaceRotation(eulerAngles);
        }

        //----------公开接口---------
        public void ctrlacti()
        {
        }

        /// <summary>
        /// ctrlPreDeac, beginFire, endFire, CanExit, CanUse and IsActive each return a fixed value
        /// from the constant table, whatever the controller's state. ctrlacti and ctrlDeact do
        /// nothing.
        /// </summary>
        public bool ctrlPreDeac()
        {
            return Gameplay.ConstantTable.ayn(96108) != 0;
        }

        public void ctrlDeact()
        {
        }

        //射击
        public bool beginFire()
        {
            return Gameplay.ConstantTable.ayn(96112) != 0;
        }

        public bool endFire()
        {
            return Gameplay.ConstantTable.ayn(96116) != 0;
        }

        public bool CanExit()
        {
            return Gameplay.ConstantTable.ayn(96120) != 0;
        }

        //交互
        public bool CanUse(InteractionObject obj)
        {
            return Gameplay.ConstantTable.ayn(96124) != 0;
        }


        public bool IsActive
        {
            get
            {
                return Gameplay.ConstantTable.ayn(96128) != 0;
            }
        }

        /// <summary>
        /// 视角、移动和瞄准
        /// </summary>
        public bool viewProcess(float deltaTime, Gameplay.PlayerInputTypes.MoveInput move, Gameplay.PlayerInputTypes.ViewDelta view)
        {
            // Movement is rebuilt on every call. Without input, or with a zero direction, the
            // direction is cleared; since velocity is direction times speed, ApplyMovement then
            // sets zero velocity.
            if (move.HasInput())
            {
                if (move.GetDirection() != Vector3.zero)
                {
                    InputData.moveDirection = move.GetDirection();
                    InputData.moveSpeed = move.GetSpeed();
                }
                else
                {
                    InputData.moveDirection = Vector3.zero;
                    InputData.moveSpeed = Gameplay.ConstantTable.nif(96132);
                }
            }
            else
            {
                InputData.moveDirection = Vector3.zero;
                InputData.moveSpeed = Gameplay.ConstantTable.nif(96136);
            }

            if (view.HasMovement())
            {
                // Vertical look input becomes pitch (x) and horizontal input becomes yaw (y).
                Vector3 delta = new Vector3(view.DeltaY, view.DeltaX);

                // The aim adjuster shapes the delta first, and the auto-aimer works on its result.
                // Both see the view rotation and anchor position from before this delta is added.
                if (aimingAdjuster != null)
                {
                    delta = aimingAdjuster.AdjustView(InputData.viewRotation, GetCameraMode().GetRootTransform().position, delta, deltaTime);
                }

                if (autoAimer != null)
                {
                    delta = autoAimer.AdjustView(InputData.viewRotation, GetCameraMode().GetRootTransform().position, delta, deltaTime);
                }

                // The delta is added in euler space; CheckLookX then bounds the pitch.
                InputData.viewRotation.eulerAngles += delta;

                CheckLookX();
            }

            // The return value comes from the constant table, not from the input.
            return Gameplay.ConstantTable.ayn(96140) != 0;
        }

        //是不是保持按键结束后的状态，而不是跟随按键消失
        public static bool IsKeepStateWhenKeyUp
        {
            // This is static and table-driven, so every controller shares one crouch mode. When
            // true, a press toggles crouch and a release does nothing; when false, a press starts
            // crouching and a release stops it.
            get
            {
                return Gameplay.ConstantTable.ayn(96144) != 0;
            }
        }

        //开蹲
        public bool OnStartCrouch()
        {
            var player = GetPlayerFunc();
            if (player != null)
            {
                if (IsKeepStateWhenKeyUp)
                {
                    // In toggle mode, the pawn's current move state decides whether this press
                    // starts or stops crouching.
                    if (player.MoveParam.moveState != CharMoveState.Crouch)
                        player.StartCrouch();
                    else
                        player.StopCrouch();
                }
                else
                    player.StartCrouch();
            }

            return Gameplay.ConstantTable.ayn(96152) != 0;
        }

        //关蹲
        public bool OnStopCrouch()
        {
            if (IsKeepStateWhenKeyUp == false)
            {
                var player = GetPlayerFunc();
                if (player != null)
                    player.StopCrouch();
            }

            return Gameplay.ConstantTable.ayn(96156) != 0;
        }

        //换弹
        public bool OnReload()
        {
            var player = GetPlayerFunc();
            if (player != null && player.Weapon != null)
            {
                // Only NetWeapon instances receive reload input; other weapon types ignore the
                // key.
                NetGame.Weapon.NetWeapon weapon = player.Weapon as NetGame.Weapon.NetWeapon;
                if (weapon != null)
                {
                    weapon.SetReloadInput();
                }
            }
            
            return Gameplay.ConstantTable.ayn(96160) != 0;
        }

        private void CheckLookX()
        {
            // When the pitch reaches one table threshold it is shifted by a table amount, then
            // clamped between two table bounds. Roll is overwritten with a table value so the view
            // never keeps a tilt.
            Vector3 rot = InputData.viewRotation.eulerAngles;
            if (rot.x >= Gameplay.ConstantTable.nif(96164))
            {
                rot.x -= Gameplay.ConstantTable.nif(96168);
            }

            if (rot.x < Gameplay.ConstantTable.nif(96172))
            {
                rot.x = Gameplay.ConstantTable.nif(96176);
            }
            else if (rot.x > Gameplay.ConstantTable.nif(96180))
            {
                rot.x = Gameplay.ConstantTable.nif(96184);
            }

            rot.z = Gameplay.ConstantTable.nif(96188);
            InputData.viewRotation.eulerAngles = rot;
        }
    }
}
