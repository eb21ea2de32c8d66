/*
 * Drives an AI machine-gun turret. Animation setup finds a pivot bone, an eye bone and a muzzle
 * bone, and the starting weapon fires from the muzzle. Each LateUpdate runs a three-state machine
 * that picks JointTarget: Idle sweeps between two yaw limits, Aim turns toward a noticed target,
 * and Shoot tracks it. JointUpdate then turns JointDir toward that target and rotates the pivot
 * bone, and AnimationUpdate starts or stops the weapon from isAim. The rest pose and sweep limits
 * are sampled once at setup, so the idle angles and aim axis must already be set by then.
 */
using UnityEngine;
using System.Collections;
using GameBase;
using Gameplay;

namespace GameAI
{
    /// <summary>
    /// Fires from its assigned muzzle transform, or from the owner pawn's position while none is
    /// set.
    /// </summary>
    sealed class PlayerHelicopterGun : Weapon
    {
        Transform _Muzzle;

        public Transform Muzzle
        {
            get { return _Muzzle; }
            set { _Muzzle = value; }
        }

        public override Vector3 GetFirePosition()
        {
            if (Muzzle != null)
                return Muzzle.position;
            return OwnerPawn.Position;
        }
    }

    /// <summary>
    /// 玩家一号机枪。
    /// </summary>
    public class AIPlayerMachineGun : AIPawn, IReloadAmmoIndicator
    {
        /// <summary>
        /// The bone axis that counts as the turret's pointing direction. The rest direction and
        /// both sweep limits are read along it at setup, and the variant at the end of this file
        /// uses forward instead.
        /// </summary>
        protected virtual Vector3 GetAimAxis(Transform t) { return -t.right; }

        #region Transform

        public static string prefabName = "pawnmodel/robot/AIPlayerMachineGun";

        protected Transform EyeBone;
        protected Transform AimBone;
        protected Transform MuzzleBone;

        /// <summary>
        /// True in Aim and Shoot and false in Idle. AnimationUpdate fires the weapon while it is
        /// true, so firing starts as soon as a target is noticed, before the turret has lined up.
        /// </summary>
        bool isAim;

        /// <summary>
        /// One turn rate per state. JointUpdate multiplies it by the frame delta and passes the
        /// product to RotateTowards as radians, so at 40 and a 0.02 s frame the pivot turns up to
        /// 0.8 rad, about 46 degrees.
        /// </summary>
        public float dampSpeedIdle = 40f;
        public float dampSpeedAim = 40f;
        public float dampSpeedShoot = 40f;

        /// <summary>
        /// Yaw offsets from the rest pose that give the left and right sweep limits. They are
        /// applied as their inverse, so -60 here turns the bone +60 degrees about its own Y axis.
        /// </summary>
        public Vector3 idleLeftAngle = new Vector3(0, -60, 0);
        public Vector3 idleRightAngle = new Vector3(0, 60, 0);
        
        /// <summary>
        /// World directions: the two sweep limits and the direction JointDir is currently turning
        /// toward.
        /// </summary>
        Vector3 JointLeft;
        Vector3 JointRight;
        Vector3 JointTarget;

        /// <summary>
        /// JointDir is the current aim direction and JointBase is the aim axis in the rest pose.
        /// Each frame the pivot's rotation is the rest rotation turned from JointBase onto
        /// JointDir.
        /// </summary>
        Vector3 JointDir;
        Vector3 JointBase;

        Animation JointAni;

        /// <summary>
        /// World rotation of the pivot bone at setup. It is restored after the limits are sampled
        /// and is reused as the base rotation every frame.
        /// </summary>
        Quaternion JointRotateSave;

        /// <summary>
        /// Set while SwitchIdle waits, so losing the target in Shoot starts only one pending return
        /// to Idle.
        /// </summary>
        bool isFiring;

        State state = State.Idle;

        /// <summary>
        /// While null, noticedAITarget is false, so the turret stays in or falls back to its idle
        /// sweep.
        /// </summary>
        PawnBase _AimingTarget;

        public PawnBase AimingTarget
        {
            get { return _AimingTarget; }
            set { _AimingTarget = value; }
        }

        enum State
        {
            Idle,
            Aim,
            Shoot,
        }

        protected override ItemKind GetMoveMode()
        {
            return ItemKind.MachineGun;
        }

        /// <summary>
        /// 寻找模型各骨骼
        /// </summary>
        protected override void InitializeAnimation(Animation anis)
        {
            JointAni = anis;

            // Each child is checked against the three bone names, and the first-character test
            // skips the full string compare for most children. A match continues to the next
            // child, so the all-found check only runs on a child that matched nothing. The loop
            // ends there or at the last child.
            foreach (var tt in ChildTransforms)
            {
                if (AimBone == null)
                {
                    if (tt.name[0] == 'p')
                    {
                        if (tt.name == "pve_humanoid_01_jiantou_zhuan")
                        {
                            AimBone = tt;
                            // Both start at the rest aim axis, so the first JointUpdate computes
                            // an identity turn and leaves the bone as the model has it.
                            JointDir = JointBase = GetAimAxis(AimBone);

                            JointRotateSave = AimBone.rotation;

                            // 计算两个边界方向
                            AimBone.rotation = JointRotateSave * Quaternion.Inverse(Quaternion.Euler(idleLeftAngle));
                            // With idleLeftAngle (0,-60,0), the inverse is a +60 degree yaw about
                            // the bone's own Y axis, because it is multiplied on the right. The
                            // aim axis is read while the bone is in that temporary pose.
                            JointLeft = GetAimAxis(AimBone);
                            AimBone.rotation = JointRotateSave * Quaternion.Inverse(Quaternion.Euler(idleRightAngle));
                            JointRight = GetAimAxis(AimBone);
                            AimBone.rotation = JointRotateSave;

                            // The first idle sweep heads for the left limit.
                            JointTarget = JointLeft;

                            continue;
                        }
                    }
                }

                // 找头顶muzzle
                if (EyeBone == null)
                {
                    if (tt.name[0] == 'm')
                    {
                        if (tt.name == "muzzle-jingxun")
                        {
                            EyeBone = tt;
                            continue;
                        }
                    }
                }

                if (MuzzleBone == null)
                {
                    if (tt.name[0] == 'j')
                    {
                        if (tt.name == "jingxun_02_jiaodian")
                        {
                            MuzzleBone = tt;
                            continue;
                        }
                    }
                }

                if (AimBone != null && EyeBone != null && MuzzleBone != null)
                    break;
            }

            // A laser-sight model is spawned and parented to the muzzle bone. Its local angles are
            // set after parenting, so the 90 degree yaw is relative to the bone.
            var goEyeAim = Object.Instantiate(Resources.Load("AlignmentLine/AlignmentLineModel")) as GameObject;
            goEyeAim.transform.GetChild(0).gameObject.AddComponent<WeaponLaserScope>();
            goEyeAim.transform.position = MuzzleBone.position;
            goEyeAim.transform.rotation = MuzzleBone.rotation;
            goEyeAim.transform.parent = MuzzleBone;
            goEyeAim.transform.localEulerAngles = new Vector3(0, 90, 0);

            namePosition = EyeBone;
            base.InitializeAnimation(anis);

            playerEntity.RotMdl = null;
        }

        protected override void SpawnStartingWeapon()
        {
            CSVTable data = CSVTableBundle.Load("Data/pawnconfig");
            // The weapon id comes from the pawnconfig row for this NpcId. An id of zero or less
            // returns before any weapon is spawned.
            int idWeapon = CastUtil.ParseInt(data[NpcId]["weapon"], Gameplay.Constants.ayn(39998));

            if (idWeapon <= 0) return;

            var AIweapon = GameLevel.SpawnActor<PlayerMachineGun>(this, transform.position, transform.rotation, false, null);
            // The muzzle bone found at setup becomes the fire point. Without it, the gun fires
            // from the pawn's position.
            AIweapon.Muzzle = MuzzleBone;
            AIweapon.Instigator = this;
            AIweapon.ItemWeaponTemplate = ItemGenerator.GenerateOneWeapon<ItemWeapon>(idWeapon, 1, ItemOwnerType.Player, 0);

            AIweapon.LoadConfig();
            AIweapon.IsShowBulletTrail = false;

            ChangeWeapon(AIweapon, false, false);

            // A homing target is set only when the main fire mode is automatic.
            if (AIweapon.MainFireMode != null)
            {
                if (AIweapon.MainFireMode is AutoFireMode)
                {
                    (AIweapon.MainFireMode as AutoFireMode).SetHomingTarget();
                }
            }

            if (AnimEvents != null)
            {
                AnimEvents.SetWeaponInfo(idWeapon, 2);
            }
        }

        /// <summary>
        /// The punch angle is not applied. The view direction is the muzzle's forward, or the
        /// current aim direction while the muzzle is unknown.
        /// </summary>
        public override Vector3 GetViewDirection(Vector3 punchAngle)
        {
            if (MuzzleBone != null)
            {
                return MuzzleBone.forward;
            }
            return JointDir;
        }

        public override Vector3 GetEyePosition()
        {
            if (EyeBone != null)
            {
                return EyeBone.position;
            }
            return base.GetEyePosition(); 
        }

        #endregion

        #region Animation

        public override void PlayFire(bool isLoop)
        {
            base.PlayFire(isLoop);

            // The attack clip goes on layer 1 so it plays above clips on the default layer 0
            // instead of replacing them.
            JointAni["attack"].layer = 1;
            JointAni.Play("attack");
        }

        #endregion

        #region Aim Action

        public void LateUpdate()
        {
            base.LateUpdate();

            // Frames longer than 0.05 s skip the whole aim update, so the state
            // machine only advances on shorter frames.
            if (UnityEngine.Time.deltaTime > 0.05f)
                return;

            // 判断是否朝着idle目标
            if (EyeBone != null)
            {
                // The state machine runs only when both the eye and pivot bones exist. Until setup
                // has found them, nothing turns or fires.
                if (AimBone != null)
                {
                    switch (state)
                    {
                        case State.Idle:
                            IdleState();
                            break;
                        case State.Aim:
                            AimState();
                            break;
                        case State.Shoot:
                            ShootState();
                            break;
                    }

                    // These run after the state step, so this frame's JointTarget and isAim take
                    // effect at once.
                    JointUpdate();
                    AnimationUpdate();
                }
            }
        }

        void JointUpdate()
        {
            float rate = TimeSource.GetDeltaTime(true);

            float CurDampSpeed = 5f;

            if (state == State.Idle)
            {
                CurDampSpeed = dampSpeedIdle;
            }
            else if (state == State.Aim)
            {
                CurDampSpeed = dampSpeedAim;
            }
            else if (state == State.Shoot)
            {
                CurDampSpeed = dampSpeedShoot;
            }

            // The magnitude change is 0, so JointDir keeps the unit length it started with.
            JointDir = Vector3.RotateTowards(JointDir, JointTarget, CurDampSpeed * rate, 0);

            Quaternion q = Quaternion.identity; ;

            // The pivot is turned by the rotation that takes the rest axis onto JointDir, applied
            // in world space before the saved rest rotation.
            q.SetFromToRotation(JointBase, JointDir);
            AimBone.rotation = q * JointRotateSave;
        }

        /// <summary>
        /// 闲置状态动画
        /// </summary>
        void IdleState()
        {
            isAim = false;
            // A noticed target switches the state to Aim. Otherwise the turret stays idle and
            // sweeps between its limits.
            if (noticedAITarget())
            {
                state = State.Aim;
            }
            else
            {
                // The sweep flips only once JointDir is within 0.01 degrees of its target.
                // Reaching the right limit heads left; any other reached target heads right.
                if (Vector3.Angle(JointDir, JointTarget) < 0.01f)
                {
                    if (Vector3.Angle(JointDir, JointRight) < 0.01f)
                    {
                        JointTarget = JointLeft;
                    }
                    else
                    {
                        JointTarget = JointRight;
                    }
                }
            }
        }

        /// <summary>
        /// 瞄准状态动画
        /// </summary>
        void AimState()
        {
            isAim = true;
            if (noticedAITarget() == false)
            {
                state = State.Idle;
                // Losing the target in Aim returns to Idle at once and restarts the sweep toward
                // the left limit.
                JointTarget = JointLeft;
            }
            else
            {
                TimeSource.GetDeltaTime(false);

                Vector3 targetPos = AimingTarget.Position;

                // Aim is measured from the eye to a point one unit below the target's Position.
                // Shoot later aims at CenterPosition instead.
                Vector3 hintPos = targetPos - Vector3.up;

                Vector3 wannaDir = hintPos - EyeBone.position;


                JointTarget = wannaDir.normalized;

                // Within 2 degrees of that point, the state moves to Shoot.
                if (Vector3.Angle(JointTarget, JointDir) < 2f)
                {
                    state = State.Shoot;
                }
            }
        }

        /// <summary>
        /// 射击状态动画
        /// </summary>
        void ShootState()
        {
            isAim = true;
            if (noticedAITarget() == false)
            {
                if (isFiring == false)
                {
                    // isAim stays true during the wait, so the weapon keeps firing for the 3
                    // seconds before SwitchIdle returns to Idle.
                    StartCoroutine(SwitchIdle());
                }
                return;
            }

            Vector3 targetPos = AimingTarget.CenterPosition;

            Vector3 wannaDir = targetPos - EyeBone.position;

            JointTarget = wannaDir.normalized;

            //计算是否偏离方向过大，大则返回
            Vector3 t = JointTarget;
            // Only the horizontal parts are compared, so pitch differences are ignored. Leaving
            // Shoot needs more than 5 degrees while entering it needed under 2, so the state does
            // not flicker at the edge.
            t.y = 0;
            t.Normalize();

            Vector3 d = JointDir;
            d.y = 0;
            d.Normalize();

            if (Vector3.Angle(t, d) > 5)
            {
                state = State.Aim;
            }
        }

        IEnumerator SwitchIdle()
        {
            isFiring = true;
            // The switch to Idle happens after the wait even if the target came back meanwhile.
            // Idle then notices it and moves to Aim on a later frame.
            yield return new WaitForSeconds(3);

            state = State.Idle;
            JointTarget = JointLeft;
            isFiring = false;
        }

        bool noticedAITarget()
        {
            if (AimingTarget == null) return false;

            // A target is noticed when the direction from the eye to its center is within 120
            // degrees of the pawn's forward, a 240 degree cone. A target straight behind, at 180
            // degrees, is not noticed.
            float angle = Vector3.Angle((AimingTarget.CenterPosition - EyeBone.position).normalized, Transform.forward);

            if (angle > 120)
            {
                return false;
            }

            return true;
        }

        void AnimationUpdate()
        {
            if (weapon == null || weapon.MainFireMode == null)
                return;

            // Firing follows isAim. The weapon stops when isAim is false, and starts with damage
            // set from the entity's attack when it turns true. While the two already agree,
            // nothing is called.
            if (weapon.MainFireMode.IsFiring && !isAim)
            {
                weapon.ClientStopFire(Gameplay.Constants.ayn(40138));
            }
            else if (!weapon.MainFireMode.IsFiring && isAim)
            {
                weapon.ClientStartFire(Gameplay.Constants.ayn(40142));
                weapon.ItemWeapon.Damage = playerEntity.GetAtk();
            }
        }

        #endregion

        #region IReloadAmmoIndicator

        public float GetReloadPercent()
        {
            // Progress is reported only while a Weapon is reloading. Any other weapon type, no
            // weapon or no reload gives 0.
            var gun = weapon as Weapon;
            if (gun != null && gun.IsReloading)
                return gun.ReloadProgress;
            return 0;
        }
        #endregion
    }

    /// <summary>
    /// 玩家二号机枪。
    /// </summary>
    sealed class PlayerMachineGun : Weapon
    {
        string ShootAnimName;
        Animation ani;
        AIPlayerMachineGun parent;

        Transform _Muzzle;

        public Transform Muzzle
        {
            get { return _Muzzle; }
            set { _Muzzle = value; }
        }

        /// <summary>
        /// 加载武器数据
        /// </summary>
        public override void LoadConfig()
        {
            base.LoadConfig();
            // OwnerPawn is cast with as, so an owner of another type leaves parent null.
            parent = OwnerPawn as AIPlayerMachineGun;
        }

        public override Vector3 GetFirePosition()
        {
            if (Muzzle != null)
                return Muzzle.position;
            return OwnerPawn.Position;
        }

        /// <summary>
        /// The gun advances its weapon logic from its own Update every frame.
        /// </summary>
        public void Update()
        {
            WeaponTick();
        }
    }

    /// <summary>
    /// 玩家三号机枪。
    /// </summary>
    public class AIPlayerMachineGun1 : AIPlayerMachineGun
    {
        public AIPlayerMachineGun1()
        {
            // Wider ±90 degree sweep. These are set in the constructor so they are in place before
            // InitializeAnimation samples the limits.
            idleLeftAngle = new Vector3(0, -90, 0);
            idleRightAngle = new Vector3(0, 90, 0);
        }

        /// <summary>
        /// Aims along the bone's forward axis, so the rest direction and both sweep limits are read
        /// along forward.
        /// </summary>
        protected override Vector3 GetAimAxis(Transform t) { return t.forward; }
    }
}
