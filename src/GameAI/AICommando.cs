/*
 * Drives an AI-controlled soldier pawn. Its animation clip names and resource path come from
 * actor, weapon and character CSV tables, keyed by skin, body shape and weapon.
 * LoadNpcTemplateData fills these fields before the base loader runs. CollectPreloadPaths then
 * reads AnimRes, and InitializeAnimation uses BodyShape and the clip names to find bones, build
 * the weapon, play the body animation and bind the shoot and reload clips. Each LateUpdate
 * counter-rotates the upper-body bone by the aim pitch and rewrites several status flags. Damage
 * events, received through the brain's BehaviorEvent, drive a time-limited dodge trigger and a
 * defense call once damage adds up.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameBase;
using Gameplay;

namespace GameAI
{
    public class AICommando : AIPawn
    {
        public static System.String prefabName = "Prefab/Role/Player/PlayerAvatar";

        /// <summary>
        /// Holds the transform whose name matches the table's bone_spine2 column, not a hand bone.
        /// The shoot and reload clips are mixed from it, and LateUpdate tilts it by pitch.
        /// </summary>
        private Transform mLeftHand;
        /// <summary>
        /// Time of the last Stat30 dodge trigger. It starts at 0, so with a 30 s limit, damage
        /// taken at game time 10 does not trigger a dodge.
        /// </summary>
        private float   _sLastDamageTime;
        /// <summary>
        /// Damage added up since the last DoDefense call. It goes back to 0 each time it passes the
        /// threshold.
        /// </summary>
        private float   _sTotalDamage;

        private String    _sAnimRes;
       
        private Int32 mBodyShape;
        private String    mBreathAnim;
        private String    mMoveForwardAnim;
        private String    mMoveLeftAnim;
        private String    mMoveRightAnim;
        private String    mReloadAnim;
        private String    mShootAnim;
        private String    mWoundFrontAnim;
        private String    mWoundBackAnim;
        private String    mWoundLeftAnim;
        private String    mWoundRightAnim;

        /// <summary>
        /// Seconds of shooting one play of the shoot clip stands for (set on the prefab).
        /// </summary>
        public float AnimShootTime;

        protected override bool ShouldDissolveOnDeath()
        {
            return false;
        }

        private String AnimRes
        {
            get { return _sAnimRes; }
            set { _sAnimRes = value; }
        }
        public Int32 BodyShape
        {
            get { return mBodyShape; }
            set { mBodyShape = value; }
        }
        public String BreathAnim
        {
            get { return mBreathAnim; }
            private set { mBreathAnim = value; }
        }
        public String MoveForwardAnim
        {
            get { return mMoveForwardAnim; }
            private set { mMoveForwardAnim = value; }
        }
        public String MoveLeftAnim
        {
            get { return mMoveLeftAnim; }
            private set { mMoveLeftAnim = value; }
        }
        public String MoveRightAnim
        {
            get { return mMoveRightAnim; }
            private set { mMoveRightAnim = value; }
        }
        public String ReloadAnim
        {
            get { return mReloadAnim; }
            private set { mReloadAnim = value; }
        }
        public String ShootAnim
        {
            get { return mShootAnim; }
            private set { mShootAnim = value; }
        }
        public String WoundFrontAnim
        {
            get { return mWoundFrontAnim; }
            private set {  mWoundFrontAnim = value; }
        }
        public String WoundBackAnim
        {
            get { return mWoundBackAnim; }
            private set { mWoundBackAnim = value; }
        }
        public String WoundLeftAnim
        {
            get { return mWoundLeftAnim; }
            private set { mWoundLeftAnim = value; }
        }
        public String WoundRightAnim
        {
            get { return mWoundRightAnim; }
            private set { mWoundRightAnim = value; }
        }

        public float DodgeDistance
        {
            get
            {
                if (CSVData.Outland.Instance.IsSmartAi())
                {
                    return 6.0f;
                }
                return 8f;
            }
        }
        /// <summary>
        /// Minimum seconds between dodge triggers in _cmdHandleBahaviourEvent: 15 for smart AI, 30
        /// otherwise.
        /// </summary>
        public float DodgeTimeLimit
        {
            get
            {
                if (CSVData.Outland.Instance.IsSmartAi())
                {
                    return 15f;
                }
                return 30f;
            }
        }

        protected override ItemKind GetMoveMode()
        {
            return ItemKind.Commando;
        }

        public override Vector3 HeadNamePosition
        {
            get { return transform.position + new Vector3(0, 1.9f, 0); }
        }

        /// <summary>
        /// Returns the weapon's ReloadProgress only while it is reloading. It returns 0 when idle,
        /// when there is no weapon, or when the weapon is not a GameBase.Weapon.
        /// </summary>
        public float GetReloadPercent()
        {
            var lCurWeaponAsWeapon = weapon as GameBase.Weapon;
            if (lCurWeaponAsWeapon != null)
            {
                if (lCurWeaponAsWeapon.IsReloading)
                {
                    return lCurWeaponAsWeapon.ReloadProgress;
                }
            }

            return 0.0f;
        }

        /// <summary>
        /// Reads the three bone names from the animation_body row for BodyShape and scans
        /// ChildTransforms once. Each transform fills at most one slot, because of continue, and
        /// only an empty slot is filled, so the first match wins.
        /// </summary>
        protected override void InitializeAnimation(Animation lAnim)
        {
            base.InitializeAnimation(lAnim);
            var cvs = CSVTableBundle.Load("resources/csv/animation_body");
            var HandR = cvs[BodyShape]["bone_r"];
            var HandL = cvs[BodyShape]["bone_l"];
            var Body = cvs[BodyShape]["bone_spine2"];
            foreach (Transform objTrans in ChildTransforms)
            {
                if (mLeftHand == null)
                {
                    if (objTrans.name == Body)
                    {
                        mLeftHand = objTrans;
                        continue;
                    }
                }
                if (weaponBones[0] == null)
                {
                    if (objTrans.name == HandR)
                    {
                        weaponBones[0] = objTrans;
                        continue;
                    }
                }
                if (weaponBones[1] == null)
                {
                    if (objTrans.name == HandL)
                    {
                        weaponBones[1] = objTrans;
                        continue;
                    }
                }
                
                // Stops early once the spine bone is found and each hand is either found or has an
                // empty name in the table, since such a hand can never match.
                if (mLeftHand != null && (HandL.Length == 0 || weaponBones[1] != null) && (HandR.Length == 0 || weaponBones[0] != null))
                {
                    break;
                }
            }
            // The weapon is created before _initAnimationBinding, because the shoot-clip speed
            // reads weapon.ItemWeapon.ShootInterval.
            LoadWeapon();
            _playStateAni();
            _initAnimationBinding();
            NavAgent.walkableMask = GameLevel.GetGamePlay().NavMeshManager.GetNavMeshMask(GameBase.NavMeshManager.NavMeshMaskType.Enemy);

            lAnim.cullingType = AnimationCullingType.BasedOnRenderers;
            // Routes brain behavior events to the damage handler below, which drives dodging and
            // defense.
            playerEntity.Brain.BehaviorEvent += _cmdHandleBahaviourEvent;
        }

        /// <summary>
        /// Overrides the base tuning with fixed movement values for this pawn. It runs base first
        /// so these values win.
        /// </summary>
        protected override void ApplyBrainTuning()
        {
            base.ApplyBrainTuning();
            playerEntity.Brain.MoveController.WalkSpeed = 1.4f;
            playerEntity.Brain.MoveController.RunSpeed = 3.2f;
            playerEntity.Brain.MoveController.RotateSpeedKeypressed = 240f;
            playerEntity.Brain.MoveController.AccelerateSpeed = 7f;
            playerEntity.Brain.MoveController.DecelerateSpeed = 7f;
            playerEntity.Brain.MoveController.CrouchSpeedScale = 0.5f;
            playerEntity.Brain.MoveController.SmoothRotate = true;
            playerEntity.Brain.MoveController.CanFalling = false;
            playerEntity.Brain.MoveController.RotateOnMoving = true;
            playerEntity.Brain.MoveController.RotateOnTurning = true;
        }

        /// <summary>
        /// Left empty; the weapon is instead built in LoadWeapon during InitializeAnimation.
        /// </summary>
        protected override void SpawnStartingWeapon()
        {
           
        }

        #region 武器相关
        /// <summary>
        /// True only when both reserve ammo and clip ammo are zero.
        /// </summary>
        private bool IsAvailableToChange(WeaponBase weapon)
        {
            return ((weapon.WeaponAmmo == 0 && weapon.ClipAmmo == 0) ? true : false);
        }

        /// <summary>
        /// Builds the weapon named by the actor's weapon_id as an NPC-owned item, with the main
        /// character's Cid as the owner id, and sets this pawn as its instigator.
        /// </summary>
        private void LoadWeapon()
        {
            var actorTable = CSVTableBundle.Load("Role/Actor");
            int weaponId = CastUtil.ParseInt(actorTable[NpcId]["weapon_id"], 600273);
            ItemType type = ItemTypeUtil.ParseItemType(weaponId);
            ItemWeapon itemWeapon = ItemGenerator.GenerateOneWeapon<ItemWeapon>(weaponId, 1, ItemOwnerType.NPC, Shortcut.GetMainChar().UseProperty.Cid);
            GameBase.Weapon newWeapon = GameBase.WeaponBase.CreateWeapon(itemWeapon, this);
            newWeapon.Instigator = this;
            newWeapon.LoadConfig();

            // For ranged weapons, bullet trails and auto-fire effects are switched off, and the
            // melee distance and interval are set to 0. Melee weapons instead copy their Range and
            // ShootInterval into the brain's melee settings.
            if (type != ItemType.Melee)
            {
                newWeapon.IsShowBulletTrail = false;
                if (newWeapon.MainFireMode != null)
                {
                    if(newWeapon.MainFireMode is AutoFireMode)
                    {
                        (newWeapon.MainFireMode as AutoFireMode).SetEffectEnabled(false);
                        (newWeapon.MainFireMode as AutoFireMode).ControlEffect();
                    }
                }
                playerEntity.Brain.MeleeAttackDistanceLimit = 0;
                playerEntity.Brain.MeleeAttackInterval = 0;
            }
            else
            {
                playerEntity.Brain.MeleeAttackDistanceLimit = newWeapon.ItemWeapon.Range;
                playerEntity.Brain.MeleeAttackInterval = newWeapon.ItemWeapon.ShootInterval;
            }
            
            ChangeWeapon(newWeapon, false, false);

            if (AnimEvents != null)
            {
                AnimEvents.SetWeaponInfo(weaponId, newWeapon.ItemWeapon.Enchant);
            }
        }
        #endregion

        /// <summary>
        /// Actor CSV data is filled in before the base template load runs.
        /// </summary>
        protected override void LoadNpcTemplateData()
        {
            __initActorCSVData();
            base.LoadNpcTemplateData();
        }

        /// <summary>
        /// Resolves the animation resource and clip names. A skin of 0 leaves BodyShape at its
        /// current value.
        /// </summary>
        private void __initActorCSVData()
        {
            var actorTable = CSVTableBundle.Load("Role/Actor");
            CSVTableBundle.Load("Role/Npc/skin");
            var animTable = CSVTableBundle.Load("Role/Npc/animation");

            int skin = CastUtil.ParseInt(actorTable[NpcId]["skin"]);
            if (skin != 0)
            {
                BodyShape = CastUtil.ParseInt(animTable[skin]["animation.csv"]);
            }

            int weaponId = CastUtil.ParseInt(actorTable[NpcId]["weapon_id"]);

            var weaponTable = CSVTableBundle.Load("csv/ItemsDict/weaponitem");
            var actionTable = CSVTableBundle.Load("Role/Npc/character");

            // Row key for the character table. For example, BodyShape 2 with action_key 5 gives 2
            // * 19 + 5 = 43.
            int actKey = BodyShape * 19 + CastUtil.ParseInt(weaponTable[weaponId]["action_key"]);
            AnimRes = actionTable[actKey]["resources"];
            BreathAnim = actionTable[actKey]["breath_state"];
            MoveForwardAnim = actionTable[actKey]["walk_forward"];
            MoveLeftAnim = actionTable[actKey]["walk_left"];
            MoveRightAnim = actionTable[actKey]["walk_right"];
            ReloadAnim = actionTable[actKey]["reload_state"];
            ShootAnim = actionTable[actKey]["shoot"];
            WoundFrontAnim = actionTable[actKey]["hurt_forward"];
            WoundBackAnim = actionTable[actKey]["hurt_back"];
            WoundLeftAnim = actionTable[actKey]["hurt_left"];
            WoundRightAnim = actionTable[actKey]["hurt_right"];
        }

        /// <summary>
        /// AddMixingTransform with recursion makes the shoot and reload clips animate only
        /// mLeftHand and its children, so they can blend over lower-body movement. Both are skipped
        /// if the clip is absent.
        /// </summary>
        private void _initAnimationBinding()
        {
            if (playerEntity.CachedAnim.GetClip(ShootAnim) != null)
            {
                playerEntity.CachedAnim[ShootAnim].AddMixingTransform(mLeftHand, true);
            }
            if (playerEntity.CachedAnim.GetClip(ReloadAnim) != null)
            {
                playerEntity.CachedAnim[ReloadAnim].AddMixingTransform(mLeftHand, true);
            }
            if (playerEntity.CachedAnim[ShootAnim] != null)
            {
                if (weapon != null)
                {
                    // Scales the shoot clip to the weapon's fire rate. With AnimShootTime 1,
                    // ShootInterval 0.25 and a clip length of 2, firePeroid is 4 and speed is 2 /
                    // 4 = 0.5.
                    float firePeroid = AnimShootTime / weapon.ItemWeapon.ShootInterval;
                    playerEntity.CachedAnim[ShootAnim].speed = playerEntity.CachedAnim[ShootAnim].length / firePeroid;
                }
            }
        }

        /// <summary>
        /// Stops any playing animation, then creates the body animation on AnimObject from the
        /// cached object at AnimRes.
        /// </summary>
        private void _playStateAni()
        {
            if(playerEntity != null)
            {
                playerEntity.StopAnim();
            }
            EngineUtil.CreateAnim(AnimObject, ResKit.ObjCache.GetObj(AnimRes), null, false);
        }

        /// <summary>
        /// AnimPath is set from AnimRes before the base collects paths, so AnimRes must already be
        /// filled by __initActorCSVData.
        /// </summary>
        protected override void CollectPreloadPaths(List<string> list)
        {
            AnimPath = AnimRes;
            base.CollectPreloadPaths(list);
        }

        /// <summary>
        /// After base firing, tells the brain a shot went out along the pawn's forward direction.
        /// </summary>
        public override void PlayFire(bool isLoop)
        {
            base.PlayFire(isLoop);
            playerEntity.Brain.RaiseBehaviorEvent(BehaviorEventFactory.CreateFiringEvent(Transform.forward, null));
        }

        /// <summary>
        /// Aims from the weapon's fire position at the target's eye when the model root's yaw is
        /// within 30 degrees of the pawn's yaw and a fire mode has a target. For example, root yaw
        /// 350 and pawn yaw 10 give DeltaAngle 20, so the pawn aims at the target. Otherwise it
        /// uses the forward of the first third-view mesh, and otherwise the base result.
        /// </summary>
        public override Vector3 GetViewDirection(Vector3 punchAngle)
        {
            var cWeapon = weapon as GameBase.Weapon;
            if(cWeapon != null)
            {
                if(playerEntity != null)
                {
                    float mOY = Mathf.DeltaAngle(playerEntity.Brain.ModelObject.AnimRoot.eulerAngles.y, Transform.eulerAngles.y);
                    if(Mathf.Abs(mOY) < 30.0f && playerEntity.Brain.CurrentFireMode != null)
                    {
                        if(playerEntity.Brain.CurrentFireMode.GetAttackTarget() != null)
                        {
                            Vector3 dir = (playerEntity.Brain.CurrentFireMode.GetAttackTarget().GetEyePosition() - cWeapon.GetFirePosition()).normalized;
                            return dir;
                        }
                    }
                }
                if (cWeapon.ThirdViewWeapon != null)
                {
                    var tv = cWeapon.ThirdViewWeapon.MeshObjs[0];
                    if (tv != null)
                    {
                        return tv.transform.forward;
                    }
                }
            }

            return base.GetViewDirection( punchAngle);
        }

        /// <summary>
        /// Runs after Unity applies animation, so the spine rotation set here overrides the
        /// animated pose for this frame.
        /// </summary>
        public void LateUpdate()
        {
            base.LateUpdate();
            // Rotation about local z by the aim pitch. Its inverse is applied to the spine so the
            // upper body follows the aim.
            Quaternion q = Quaternion.Euler(new Vector3(0.0f, 0.0f, MoveParam.Pitch));
            if (mLeftHand != null)
            {
                mLeftHand.rotation = mLeftHand.rotation * Quaternion.Inverse(q);
            }

            if (playerEntity != null && playerEntity.Status != null)
            {
                // Stat24 and Stat29 are cleared every frame. Stat26 is set while the clip holds
                // ammo and is not cleared in this method.
                playerEntity.Status.SetBool(StatId.Stat24, false);
                playerEntity.Status.SetBool(StatId.Stat29, false);
                if (weapon != null)
                {
                    if(weapon.ClipAmmo > 0)
                    {
                        playerEntity.Status.SetBool(StatId.Stat26, true);
                    }
                }
            }
        }

        /// <summary>
        /// Only DamageEvent is handled. The dodge trigger and damage accumulation run independently
        /// of each other.
        /// </summary>
        void _cmdHandleBahaviourEvent(EntityBehaviour evt)
        {
            if (evt is DamageEvent)
            {
                float now = TimeSource.GetTime();
                if (now > _sLastDamageTime + DodgeTimeLimit)
                {
                    // Skips the trigger while Stat30 is already set, and in that case does not
                    // move _sLastDamageTime, so the next damage can try again.
                    if (!playerEntity.Status.GetBool(StatId.Stat30))
                    {
                        _sLastDamageTime = now;
                        playerEntity.Status.SetTrigger(StatId.Stat30);
                    }
                }

                _sTotalDamage += (evt as DamageEvent).Damage;
                // With MaxHealth 200, defense fires once the accumulated damage exceeds 50. Any
                // excess above 50 is dropped by the reset.
                if (_sTotalDamage > MaxHealth * 0.25f)
                {
                    _sTotalDamage = 0;
                    playerEntity.Brain.DoDefense();
                }
            }
        }

    }
}
