/*
 * Runs one held weapon through a bring-up, ready and put-down cycle, and with it ammo, reload
 * timing, fire-mode input and the visibility of the first- and third-person models. BringUp and
 * PutDown change CurrentState and start a named timer coroutine; its callback, TimerActionUp or
 * TimerActionDown, finishes the change, and a finished put-down brings up the pawn's
 * PendingWeapon. Update does the per-frame work. Outside ReadyToFire it only refills reserve ammo
 * while the weapon is put away; otherwise it ticks reload timing and turns mouse buttons into
 * ClientStartFire or ClientStopFire calls and forced reloads. Clip counts are kept
 * SecureInt-encoded in PrimaryAmmo and SecondaryAmmo, reserves in DynProperty.CurBulletCount and
 * ReserveAmmo, and MaxOutAmmo moves rounds between them. LoadConfig must run before use, since it
 * builds the type-specific fire-mode components, fills the reserves and creates the attachment
 * models.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

namespace GameBase
{
    /// <summary>
    /// A WeaponBase whose fire modes sit in FireModeList and whose visible models are the
    /// WeaponAttachment fields below; state changes go through BringUp and PutDown, never straight
    /// to CurrentState, apart from Initialize and ForceReadyToFire.
    /// </summary>
    public class Weapon : WeaponBase
    {
        #region Define

        /// <summary>
        /// Signature for AnimationEndNotify; anim is the name of the clip that just ended.
        /// </summary>
        public delegate void AnimationEndHandler(string anim);

        /// <summary>
        /// Raised from OnAnimEnd only on the single-reload path, while the first-person model is
        /// visible and the state is not BringUp.
        /// </summary>
        public event AnimationEndHandler AnimationEndNotify;

        public bool IsWMD
        {
            get { return mIsWMD; }
            set { mIsWMD = value; }
        }

        /// <summary>
        /// When set, Update writes a constant-table value into one input-key slot just before the
        /// start/stop edge check, so firing can be driven without the mouse.
        /// </summary>
        public bool IsInputFiring { get; set; }

        public bool IsInvalid
        {
            get { return mIsInvalid; }
            set { mIsInvalid = value; }
        }

        public bool IsSnipingRifle { get { return mIsSnipingRifle; } }

        /// <summary>
        /// True when the item's AutoFire field equals the table value; BringUp copies it into
        /// WeaponHud.IsZoomOffDisableSwitchBarrel for sniper items.
        /// </summary>
        public bool IsSnipingRifleAutomatic { get { return ItemData.AutoFire == ConstantTable.GetInt(86616); } }

        /// <summary>
        /// Static because it reads the player's Auto_Aim setting from ConfigData, not anything held
        /// by this weapon.
        /// </summary>
        public static bool IsSnipingRifleAutoFire
        {
            get { return ConfigData.Instance.GetValue(ConfigData.ConfigEnum.Auto_Aim) == ConstantTable.GetInt(86624); }
        }

        #endregion Define

        #region Var & Property

        /// <summary>
        /// Starts as None; Initialize moves it to PutDown. After that only BringUp, PutDown, the
        /// two timer callbacks and ForceReadyToFire change it.
        /// </summary>
        protected EWeaponState CurrentState = EWeaponState.None;

        /// <summary>
        /// Idle and Firing share ReadyToFire's value, so every comparison with ReadyToFire also
        /// matches them. In this class Hidden marks a put-down that has begun but whose timer has
        /// not yet run, and PutDown marks the finished one.
        /// </summary>
        public enum EWeaponState
        {
            None = 0,
            Hidden,
            BringUp, //拿起+拿起动画
            PutDown, //放下+放下动画
            ReadyToFire,
            Idle = ReadyToFire,
            Firing = ReadyToFire,
        }

        /// <summary>
        /// Weapon to raise once this one is down; TimerActionDown, the non-active branch of PutDown
        /// and Destroy each call its BringUp and then clear it.
        /// </summary>
        protected Weapon PendingWeaponRef;
        /// <summary>
        /// Used by Destroy: when this is the pawn's current weapon, the pawn switches back to this
        /// one.
        /// </summary>
        protected Weapon PreviousWeaponRef;

        public Weapon PendingWeapon
        {
            get { return PendingWeaponRef; }
            set { PendingWeaponRef = value; }
        }

        // 多弹药装填。
        protected bool MultiAmmoReloadEnabled;
        // 是否正在装填。
        protected bool Reloading;
        // 是否请求装填。
        protected bool ReloadRequested;
        // 装填进度。
        protected float reloadProgressValue;
        /// <summary>
        /// Clock times from ClockSource.Now set by StartReload; WeaponTick divides elapsed time by
        /// their gap for ReloadProgress, and in multi-ammo mode moves only the end forward one
        /// round at a time.
        /// </summary>
        protected float reloadStartTime;
        protected float reloadEndTime;

        /// <summary>
        /// Default drop-type text, read from the string table when the object is created.
        /// </summary>
        protected string dropTypeName = StringTable.Get(61888);

        /// <summary>
        /// Lets SyncBullet keep a single RefillRoutine running; the routine clears it once the
        /// weapon leaves PutDown.
        /// </summary>
        private bool isRefilling;
        /// <summary>
        /// Seconds of refill time carried between frames that have not yet produced a whole round;
        /// see UpdateYield.
        /// </summary>
        private float refillYield;
        /// <summary>
        /// Copied from ItemData.RefillRate in LoadConfig; UpdateYield divides a table constant by
        /// it to get the seconds per refilled round.
        /// </summary>
        private float mRefillRate;
        /// <summary>
        /// Latch for the empty-clip sound in Update: set on the first frame the key is down with
        /// nothing to reload, cleared when the key is released, so the sound plays once per press.
        /// </summary>
        private bool isContinuousShock;
        private bool mIsSnipingRifle;
        /// <summary>
        /// Fallback muzzle point for non-player owners with no appearance id, found by bone name in
        /// LoadConfig.
        /// </summary>
        private Transform mMuzzleFlashBone;
        /// <summary>
        /// Pressed state per fire mode, index i for mode i; KeyDownAry fills it, Update may
        /// overwrite slots, then the edge check reads it. Its length comes from the constant table.
        /// </summary>
        private bool[] mCurrInputKeys = new bool[ConstantTable.GetInt(87744)];

        protected uint mOriginCID;

        public uint OriginCID
        {
            set { mOriginCID = value; }
            get { return mOriginCID; }
        }

        public Weapon PreviousWeapon
        {
            get { return PreviousWeaponRef; }
            set { PreviousWeaponRef = value; }
        }

        /// <summary>
        /// Write-only switch between a single reload that fills the whole clip at its end and a
        /// reload that loads one round per window; WeaponTick, OnAnimEnd, ReloadFinish and the pawn
        /// reload calls all branch on it.
        /// </summary>
        public bool MultiAmmoReload
        {
            set { MultiAmmoReloadEnabled = value; }
        }

        public bool IsReloading
        {
            get { return Reloading; }
        }

        public float ReloadProgress
        {
            get { return reloadProgressValue; }
        }

        public string DropType
        {
            get { return dropTypeName; }
        }

        /// <summary>
        /// Set from a table flag in LoadConfig; with a Pawn owner an empty, unreloadable clip calls
        /// OnWmdFireBlocked instead of the empty-click sound and stop-fire path.
        /// </summary>
        protected bool mIsWMD = false;
        private bool mIsInvalid;

        /// <summary>
        /// Clock time of the last BringUp call, whether or not that call started a new bring-up.
        /// </summary>
        private float mBringUpTime;
        public float BringUpTime { get { return mBringUpTime; } private set { mBringUpTime = value; } }
        private bool mIsSwitchAmmoCheck = false;

        public bool IsSwitchAmmoCheck { get { return mIsSwitchAmmoCheck; } set { mIsSwitchAmmoCheck = value; } }

        public WeaponAttachment FirstViewWeapon { get { return FirstViewAttachment; } }
        public WeaponAttachment ThirdViewWeapon { get { return ThirdViewAttachment; } }
        public WeaponAttachment ThirdViewWeaponLeftHand { get { return ThirdViewLeftHandAttachment; } }

        protected WeaponAttachment FirstViewAttachment;
        protected WeaponAttachment FirstViewAttachmentAlt;
        protected WeaponAttachment ThirdViewAttachment;
        protected WeaponAttachment ThirdViewLeftHandAttachment;

        public bool KeepAnimEndFrame { set { mIsKeepAnimEndFrame = value; } }
        /// <summary>
        /// When true, OnAnimEnd on the single-reload path still raises AnimationEndNotify but
        /// leaves the model on its last frame instead of playing idle or a looped fire.
        /// </summary>
        private bool mIsKeepAnimEndFrame = false;

        #endregion Var & Property

        #region Ammo

        /// <summary>
        /// Clip counts are stored encoded; these getters decode them, and every write in this class
        /// goes through SecureInt.Encode.
        /// </summary>
        public int CurBulles { get { return SecureInt.Decode(PrimaryAmmo); } }

        public int CurBulles2 { get { return SecureInt.Decode(SecondaryAmmo); } }

        #endregion Ammo

        #region Weapon States

        public EWeaponState WeaponState
        {
            get { return CurrentState; }
        }

        /// <summary>
        /// Set in LoadConfig to the full reserve count before MaxOutAmmo splits a clip out of it;
        /// UpdateYield refills until reserve plus clip reaches it again.
        /// </summary>
        public int MaxBulletCarry { get; private set; }

        #region HUD

        /// <summary>
        /// Hidden when the flag is set or when the first-person model is missing or invisible,
        /// which includes third-person view, where RefreshVisibility hides that model.
        /// </summary>
        public override bool IsHideCrossHair
        {
            get { return HideCrossHair || FirstViewAttachment == null || (false == FirstViewAttachment.IsVisible); }
            set { HideCrossHair = value; }
        }

        #endregion HUD

        #endregion Weapon States

        #region Property
        /// <summary>
        /// Clip size of the main item; AddBullets, MaxOutAmmo, CanForceReload and the reload loop
        /// in WeaponTick all measure PrimaryAmmo against it.
        /// </summary>
        public int GetCartridgeCapacity() { return ItemWeapon.CartridgeCapacity; }

        /// <summary>
        /// Rush factor (WeaponBase.GetRushFactor) from which the first-person model takes its rush
        /// pose: any move state faster than the plain speed.
        /// </summary>
        public const float SPRINT_POS_FACTOR = 1f;

        /// <summary>
        /// True when the weapon is held by the pawn this client plays.
        /// </summary>
        public bool IsLocalControlled()
        {
            PlayerPawnBase player = OwnerPawn as PlayerPawnBase;
            return player != null && player.IsMainChar();
        }

        /// <summary>
        /// Fire input is read unless the first-person model is still playing its bring-up.
        /// </summary>
        public bool IsCanFire()
        {
            if (FirstViewAttachment == null || FirstViewAttachment.AnimComponent == null || string.IsNullOrEmpty(FirstViewAttachment.BringUpAnim))
            {
                return true;
            }
            return !FirstViewAttachment.AnimComponent.IsPlaying(FirstViewAttachment.BringUpAnim);
        }

        /// <summary>
        /// A reload can be forced while the clip is not full and no reload runs.
        /// </summary>
        public bool CanForceReload()
        {
            return !Reloading && GetAmmoAmount(0) < GetCartridgeCapacity();
        }

        /// <summary>
        /// Records the fire keys into keys: slot i (fire mode i) is down while mouse button i is
        /// held; all are up while the pointer is on the UI.
        /// </summary>
        void KeyDownAry(bool[] keys)
        {
            // Read once so every slot agrees for this frame.
            bool onUI = UISystem.UIManager.FocusInUI();
            // Slots at or beyond FireModeCount keep whatever value they held before.
            for (int i = 0; i < keys.Length && i < FireModeCount; i++)
            {
                keys[i] = !onUI && Input.GetMouseButton(i);
            }
        }
        public int GetWeaponTypeId() { return ItemWeapon.ItemTypeId; }

        public bool MainFireModeAvailable()
        {
            return MainFireMode != null;
        }
        /// <summary>
        /// 需要绘制UI
        /// </summary>
        public override bool IsHUDXXX { get { return Reloading; } }

        /// <summary>
        /// Starting switch order from the constant table; IsUISelectable requires it to lie within
        /// a table range, ends included.
        /// </summary>
        private int mSelectSeq = ConstantTable.GetInt(87748);

        //切换武器顺序
        public int SelectSeq
        {
            get { return mSelectSeq; }
            set { mSelectSeq = value; }
        }

        //是否要自动选中
        public bool IsUISelectable { get { return !WeaponTypeUtil.IsNullWeapon(ItemWeapon.ItemTypeId) && mSelectSeq >= ConstantTable.GetInt(86644) && mSelectSeq <= ConstantTable.GetInt(86648); } }

        #endregion Property

        #region Common

        /// <summary>
        /// 添加子弹。
        /// </summary>
        /// <param name="percent"></param>
        /// <returns></returns>
        public int AddBullets(float percent)
        {
            // Initial result selector; it can be set again below when the clip overflows by at
            // least a table threshold, and when it ends true the method returns a fixed table
            // value instead of the net count.
            bool allFull = ConstantTable.GetInt(86660) != 0;
            // Clamping to 0..1 keeps a bad percent from removing ammo or granting more than one
            // full load.
            percent = Mathf.Clamp01(percent);
            // The cast truncates: a max of 90 with percent 0.25 gives 22, not 22.5.
            int deltaAmmo = (int)(
                ItemWeapon.GetMaxBulletCount(ConstantTable.GetInt(86664)) * percent
                );
            // Reserve ceiling is the max count less one clip, so reserve plus a full clip cannot
            // pass the max.
            int totalAmmoMax =
                ItemWeapon.GetMaxBulletCount(ConstantTable.GetInt(86668))
                - GetCartridgeCapacity();
            // Overflow figure; it is replaced only when the reserve reaches its ceiling.
            int pickupAmmo = ConstantTable.GetInt(86672);
            // Example: max 120 and clip size 30 give a ceiling of 90; reserve 85 plus a delta of
            // 30 makes 115 here.
            DynProperty.CurBulletCount += deltaAmmo;

            if (DynProperty.CurBulletCount >= totalAmmoMax)
            {
                // Rounds above the ceiling spill into the clip: 115 - 90 = 25.
                pickupAmmo = DynProperty.CurBulletCount - totalAmmoMax;

                DynProperty.CurBulletCount = totalAmmoMax;
                // Continuing the example, clip 20 + 25 = 45, which is more than 30 and is trimmed
                // below.
                PrimaryAmmo = SecureInt.Encode(SecureInt.Decode(PrimaryAmmo) + pickupAmmo);
                if (SecureInt.Decode(PrimaryAmmo) >= GetCartridgeCapacity())
                {
                    // The rounds that fit nowhere (45 - 30 = 15) are lost, so the method returns
                    // 30 - 15 = 15 unless allFull is set.
                    pickupAmmo = SecureInt.Decode(PrimaryAmmo) - GetCartridgeCapacity();

                    PrimaryAmmo = SecureInt.Encode(GetCartridgeCapacity());

                    if (pickupAmmo >= ConstantTable.GetInt(86676)) allFull = ConstantTable.GetInt(86680) != 0;
                }
                else
                {
                    // The spill fit in the clip, so the overflow figure takes a table value
                    // instead.
                    pickupAmmo = ConstantTable.GetInt(86684);
                }
            }

            // The same reserve-then-clip spill for the fire mode in this table slot, using its own
            // item limits, ReserveAmmo and SecondaryAmmo; its overflow is dropped and does not
            // affect the result.
            if (FireModeList[ConstantTable.GetInt(86688)] != null)
            {
                int grenadeDeltaAmmo = (int)(
                    FireModeList[ConstantTable.GetInt(86692)].ItemWeapon.GetMaxBulletCount(ConstantTable.GetInt(86696)) * percent
                    );
                int grenadeTotalAmmoMax =
                    FireModeList[ConstantTable.GetInt(86700)].ItemWeapon.GetMaxBulletCount(ConstantTable.GetInt(86704))
                    - FireModeList[ConstantTable.GetInt(86708)].ItemWeapon.CartridgeCapacity;
                ReserveAmmo += grenadeDeltaAmmo;
                if (ReserveAmmo >= grenadeTotalAmmoMax)
                {
                    int grenadePickupAmmo = ReserveAmmo - grenadeTotalAmmoMax;

                    ReserveAmmo = grenadeTotalAmmoMax;
                    SecondaryAmmo = SecureInt.Encode(SecureInt.Decode(SecondaryAmmo) + grenadePickupAmmo);

                    if (SecureInt.Decode(SecondaryAmmo) >= FireModeList[ConstantTable.GetInt(86712)].ItemWeapon.CartridgeCapacity)
                    {
                        SecondaryAmmo = SecureInt.Encode(FireModeList[ConstantTable.GetInt(86720)].ItemWeapon.CartridgeCapacity);
                    }
                }
            }

            // Either the fixed table value, or the main rounds gained minus the overflow.
            if (allFull)
                return ConstantTable.GetInt(86728);
            else
                return deltaAmmo - pickupAmmo;
        }

        public bool IsMaxWeapon()
        {
            // True when Star and EquipLevel both equal table values; TimerActionUp then plays the
            // max-weapon effect when a bring-up ends.
            return ItemWeapon.Star == ConstantTable.GetInt(86740) && ItemWeapon.EquipLevel == ConstantTable.GetInt(86744);
        }

        /// <summary>
        /// Uses the model the viewer sees: the first-person one when the owner is in first view,
        /// otherwise the third-person one. Returns null when that model is missing.
        /// </summary>
        public AnimEventHandler GetAnimEventHandler()
        {
            if (OwnerPawn != null && OwnerPawn.FirstView)
            {
                return FirstViewAttachment != null ? FirstViewAttachment.GetAnimEventHandler() : null;
            }

            return ThirdViewAttachment != null ? ThirdViewAttachment.GetAnimEventHandler() : null;
        }
        #endregion Common

        #region Main Procedure

        /// <summary>
        /// Clips start at table values and the state at PutDown, so the first BringUp passes its
        /// state check.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            PrimaryAmmo = SecureInt.Encode(ConstantTable.GetInt(86752));
            SecondaryAmmo = SecureInt.Encode(ConstantTable.GetInt(86756));
            CurrentState = EWeaponState.PutDown;
        }
        #endregion Main Procedure

        #region State Handling

        /// <summary>
        /// Hand-over before teardown, skipped during a level reset: the current weapon gives way to
        /// PreviousWeapon, and any other weapon puts itself down.
        /// </summary>
        public override void Destroy()
        {
            if (!GameLevel.IsResetting)
            {
                if (OwnerPawn.Weapon == this && PreviousWeapon != null)
                {
                    OwnerPawn.ChangeWeapon(PreviousWeapon, ConstantTable.GetInt(86764) != 0, ConstantTable.GetInt(86768) != 0);
                }
                else
                {
                    PutDown();
                }
            }

            // If this weapon is still in the middle of a put-down, the pending weapon is raised
            // here, so the hand-over does not depend on this weapon's put-down timer.
            if (OwnerPawn.PutDownWeapon == this)
            {
                OwnerPawn.PutDownWeapon = null;

                if (PendingWeaponRef != null)
                {
                    PendingWeaponRef.BringUp();
                    PendingWeaponRef = null;
                }
            }

            // The attachments live on their own DontDestroyOnLoad holder objects, not under this
            // object, so they have to be destroyed explicitly.
            if (FirstViewAttachment != null)
            {
                GameObject.Destroy(FirstViewAttachment.gameObject);
                FirstViewAttachment = null;
            }

            if (ThirdViewAttachment != null)
            {
                GameObject.Destroy(ThirdViewAttachment.gameObject);
                ThirdViewAttachment = null;
            }

            if (ThirdViewLeftHandAttachment != null)
            {
                GameObject.Destroy(ThirdViewLeftHandAttachment.gameObject);
                ThirdViewLeftHandAttachment = null;
            }

            // Read before base.Destroy, so the destroyed event carries the id as it was before
            // teardown.
            int SavedItemTypeId = ItemWeapon.ItemTypeId;
            base.Destroy();
            GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnWeaponDestroyed>(SavedItemTypeId);
        }

        /// <summary>
        /// Coroutine started by PutDown for scoped weapons. It polls until the first-person model
        /// reaches a clip from which the put-down can start, or until a table timeout, and calls
        /// BeginPutDown in either case.
        /// </summary>
        public IEnumerator WaitDropAim()
        {
            float startTime = ClockSource.Now();
            while (ClockSource.Now() - startTime <= ConstantTable.GetFloat(232086))
            {
                // A sniper rifle may leave as soon as its fire clip has passed a table fraction of
                // its length, without waiting for the clip to end.
                if (mIsSnipingRifle &&
                    FirstViewAttachment.AnimComponent.IsPlaying(FirstViewAttachment.FireAnim) &&
                    FirstViewAttachment.AnimComponent[FirstViewAttachment.FireAnim].normalizedTime > ConstantTable.GetFloat(232090))
                {
                    break;
                }

                // Idle, fire or bring-up playing means any scope transition is over, so the loop
                // exits and the put-down begins.
                if (FirstViewAttachment.AnimComponent.IsPlaying(FirstViewAttachment.IdleAnim) ||
                    FirstViewAttachment.AnimComponent.IsPlaying(FirstViewAttachment.FireAnim) ||
                    FirstViewAttachment.AnimComponent.IsPlaying(FirstViewAttachment.BringUpAnim))
                {
                    break;
                }

                // Polls at a table interval rather than every frame.
                yield return new WaitForSeconds(ConstantTable.GetFloat(232094));
            }

            BeginPutDown();
        }

        /// <summary>
        /// Adds a BurstFireComponent to its slot for the main character's main weapon. It runs
        /// after AddTypeSpecificComponents, so anything that call placed in the same slot is
        /// replaced.
        /// </summary>
        void InitFirstViewWeapon()
        {
            FireModeList[ConstantTable.GetInt(86780)] = gameObject.AddComponent<BurstFireComponent>();
            FireModeList[ConstantTable.GetInt(86784)].Init(this, ConstantTable.GetInt(86788), ItemData);
        }

        /// <summary>
        /// Picks, from the parsed item type, a fire-mode component type name from the string table
        /// and sometimes a second name, adds those components to the game object by reflection and
        /// calls Init on each. Types not listed return before anything is added, so the fire-mode
        /// list is left as it was.
        /// </summary>
        protected virtual void AddTypeSpecificComponents()
        {
            ItemType parsedItemTypeId = ItemTypeUtil.ParseItemType((uint)ItemData.ItemTypeId);
            int itemType = (int)parsedItemTypeId;

            // Default name, also chosen explicitly by several branches below.
            string viewCtrlType = StringTable.Get(61346);
            string viewCtrlInterface = null;

            if (itemType == ConstantTable.GetInt(86792))
            {
                viewCtrlType = StringTable.Get(61355);
                viewCtrlInterface = StringTable.Get(61364);
            }
            else if (itemType == ConstantTable.GetInt(86796))
            {
                viewCtrlType = StringTable.Get(61373);
            }
            else if (itemType == ConstantTable.GetInt(86800))
            {
                viewCtrlType = StringTable.Get(61382);
            }
            else if (itemType == ConstantTable.GetInt(86804) || itemType == ConstantTable.GetInt(86808) || itemType == ConstantTable.GetInt(86812))
            {
                viewCtrlType = StringTable.Get(61346);
            }
            else if (itemType == ConstantTable.GetInt(86816))
            {
                viewCtrlType = StringTable.Get(61346);
            }
            else if (itemType == ConstantTable.GetInt(86820))
            {
                viewCtrlType = StringTable.Get(61391);
            }
            else if (itemType == ConstantTable.GetInt(86824))
            {
                viewCtrlType = StringTable.Get(61400);
            }
            else if (itemType == ConstantTable.GetInt(86828))
            {
                viewCtrlType = StringTable.Get(61409);
            }
            else if (itemType == ConstantTable.GetInt(86832) || itemType == ConstantTable.GetInt(86836))
            {
                viewCtrlType = StringTable.Get(61355);
            }
            else if (itemType == ConstantTable.GetInt(86840) || itemType == ConstantTable.GetInt(86844))
            {
                viewCtrlType = StringTable.Get(61346);
            }
            else if (itemType == ConstantTable.GetInt(86848))
            {
                viewCtrlType = StringTable.Get(61346);
            }
            else
            {
                return;
            }

            // Type.GetType resolves the string-table name; the new component fills its fire-mode
            // slot and is initialised with this weapon and the item data.
            FireModeList[ConstantTable.GetInt(86852)] = (ClockSource)gameObject.AddComponent(Type.GetType(viewCtrlType));
            FireModeList[ConstantTable.GetInt(86856)].Init(this, ConstantTable.GetInt(86860), ItemData);

            if (viewCtrlInterface != null)
            {
                FireModeList[ConstantTable.GetInt(86864)] = (ClockSource)gameObject.AddComponent(Type.GetType(viewCtrlInterface));
                FireModeList[ConstantTable.GetInt(86868)].Init(this, ConstantTable.GetInt(86872), ItemData);
            }
            else
            {
                // With no second name the second slot is set to null rather than keeping an older
                // value.
                FireModeList[ConstantTable.GetInt(86876)] = null;
            }
        }

        #region Config Handling

        /// <summary>
        /// The order matters: flags first, then the fire-mode components, PreApplyConfig on them,
        /// reserve counts, the clip fill through MaxOutAmmo, the models, and visibility last.
        /// </summary>
        public override void LoadConfig()
        {
            base.LoadConfig();
            int SavedItemTypeId = ItemData.ItemTypeId;
            Droppable = ConstantTable.GetInt(86880) != 0;
            IsWMD = ConstantTable.GetInt(86884) != 0;
            HideCrossHair = ItemData.HideCrossHair == ConstantTable.GetInt(86888);
            mRefillRate = ItemData.RefillRate;
            // Cached for WaitDropAim; BringUp parses the item type again for its HUD choice.
            mIsSnipingRifle = ItemTypeUtil.ParseItemType(SavedItemTypeId) == ItemType.Sniper;

            AddTypeSpecificComponents();

            // Only a main weapon owned by the main character gets the burst component.
            if (ItemData.IsMainWeapon())
            {
                IsMainWeapon = true;
                if (OwnerPawn != null)
                {
                    if (OwnerPawn == Shortcut.GetMainChar())
                    {
                        InitFirstViewWeapon();
                    }
                }
            }

            // Each fire mode adjusts itself before the reserve counts are read from the items.
            for (int i = 0; i < ConstantTable.GetInt(86908); i++)
            {
                if (FireModeList[i] != null)
                {
                    FireModeList[i].PreApplyConfig();
                }
            }

            // Reserve starts at the item's max count; MaxOutAmmo below moves up to one clip of it
            // into PrimaryAmmo.
            DynProperty.CurBulletCount = ItemWeapon.GetMaxBulletCount(ConstantTable.GetInt(86912));
            MaxBulletCarry = DynProperty.CurBulletCount;
            if (FireModeList[ConstantTable.GetInt(86916)] != null)
            {
                ReserveAmmo = FireModeList[ConstantTable.GetInt(86920)].ItemWeapon.GetMaxBulletCount(ConstantTable.GetInt(86924));
            }

            ConfigDur();
            MaxOutAmmo();//Max out starting bullets

            // Player pawns get a first-person model. Other owners get third-person models when the
            // item has an appearance id, otherwise only a muzzle bone taken from their own
            // hierarchy.
            if (OwnerPawn is PlayerPawnBase)
            {
                InitPlayerHolster();
            }
            else
            {
                if (ItemWeapon.AppearanceId > ConstantTable.GetInt(86928))
                {
                    InitAppearanceHolster();
                }
                else
                {
                    // Every child is scanned, so the last one whose name matches is the one kept.
                    foreach (Transform child in OwnerPawn.GetComponentsInChildren<Transform>())
                    {
                        if (child.name == StringTable.Get(61418))
                        {
                            mMuzzleFlashBone = child;
                        }
                    }
                }
            }

            // Skipped while the state is still None.
            if (CurrentState != EWeaponState.None)
                RefreshVisibility();
        }

        private void ConfigDur()
        {
            // Every weapon gets its duration from the same table value.
            DynProperty.Duration = ConstantTable.GetFloat(86944);
        }

        #endregion Config Handling

        /// <summary>
        /// Temporary delay action for weapon
        /// </summary>
        public struct TimerActionParam
        {
            public float time;
            public TimerAction action;
        }

        public delegate void TimerAction();

        /// <summary>
        /// Waits param.time seconds and then calls param.action; stopping the coroutine before the
        /// wait ends means the action never runs.
        /// </summary>
        public IEnumerator DelayAction(TimerActionParam param)
        {
            yield return new WaitForSeconds(param.time);
            param.action();
        }

        #region Actions

        public bool IsCanPutDown()
        {
            return true;
        }

        /// <summary>
        /// 立即准备开火。
        /// </summary>
        public void ForceReadyToFire()
        {
            // Skips the bring-up timer. A timer already running is not stopped here and still
            // calls TimerActionUp when it expires.
            CurrentState = EWeaponState.ReadyToFire;
            IsEnableFire = true;

            PlayIdle();
        }

        /// <summary>
        /// Only a put-away weapon, or one in the middle of putting down, starts a new bring-up. In
        /// any state the rest of the method re-syncs the models and fire modes, so calling it on a
        /// ready weapon refreshes it without replaying the select animation.
        /// </summary>
        public virtual void BringUp()
        {
            if (CurrentState == EWeaponState.PutDown
                || CurrentState == EWeaponState.Hidden)
            {
                PlaySelect();

                // The HUD and the events are only for the local main character: sniper types get
                // the sniper HUD, and prop items get the tool HUD.
                if (OwnerPawn is PlayerPawnBase)
                {
                    PlayerPawnBase localDive = OwnerPawn as PlayerPawnBase;

                    if (localDive.IsMainChar())
                    {
                        ItemType iTemType = ItemTypeUtil.ParseItemType(ItemData.ItemTypeId);
                        if (iTemType == ItemType.Sniper)
                        {
                            WeaponHud.PickupCommonWeaponUI(true);
                            WeaponHud.IsZoomOffDisableSwitchBarrel = IsSnipingRifleAutomatic;
                        }
                        else
                        {
                            WeaponHud.PickupCommonWeaponUI(false);
                            if (ItemTypeUtil.IsPropItem(iTemType))
                            {
                                ToolHud.PickupToolUI(true);
                            }
                            else {
                                ToolHud.PickupToolUI(false);
                            }
                        }
                        GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnMainCharBringUpWeapon>(ItemData.ItemTypeId);
                        GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnMainCharBringUpWeaponObj>(this);
                    }
                }

                // The weapon stays in BringUp until TimerActionUp runs after BringupTime.
                // Meanwhile Update reads no input and OnAnimEnd ignores animation ends.
                CurrentState = EWeaponState.BringUp;

                // Stopping by name first cancels a put-down timer still pending from BeginPutDown,
                // since it uses the same name, so TimerActionDown cannot undo this bring-up later.
                StopCoroutine(StringTable.Get(61445));

                StartCoroutine(StringTable.Get(61445), new TimerActionParam
                {
                    time = ItemWeapon.BringupTime,
                    action = TimerActionUp
                });
            }

            // A put-down deferred to WaitDropAim is cancelled as well.
            StopCoroutine("WaitDropAim");

            RefreshVisibility();

            for (int i = 0; i < ConstantTable.GetInt(87012); i++)
            {
                if (FireModeList[i] != null)
                {
                    FireModeList[i].OnBringUp();
                }
            }

            BringUpTime = ClockSource.Now();
            // Table flag; when true, Update treats it as a reload request on the next ready frame.
            ReloadRequested = ConstantTable.GetInt(87016) != 0;
        }

        /// <summary>
        /// Ends a bring-up: fire modes are told the select animation is over, the rage or
        /// max-weapon effect plays, and the weapon becomes ReadyToFire with firing enabled.
        /// </summary>
        void TimerActionUp()
        {
            for (int i = 0; i < ConstantTable.GetInt(87696); i++)
            {
                if (FireModeList[i] != null)
                {
                    FireModeList[i].OnSelectAnimEnd();
                }
            }

            if (OwnerPawn is Pawn)
            {
                Pawn pawn = OwnerPawn as Pawn;
                // The rage effect takes precedence; the max-weapon effect plays only outside rage.
                if (pawn.PawnState.IsRageState)
                {
                    AnimEventHandler rageHandler = GetAnimEventHandler();
                    if (rageHandler != null)
                    {
                        rageHandler.PlayWeaponEffect_Program((EffectType)ConstantTable.GetInt(87700), ConstantTable.GetInt(87704) != 0);
                    }
                }
                else if (IsMaxWeapon())
                {
                    AnimEventHandler maxHandler = GetAnimEventHandler();
                    if (maxHandler != null)
                    {
                        maxHandler.PlayWeaponEffect_Program((EffectType)ConstantTable.GetInt(87708), ConstantTable.GetInt(87712) != 0);
                    }
                }
            }

            CurrentState = EWeaponState.ReadyToFire;
            IsEnableFire = true;

            PlayerPawnBase player = OwnerPawn as PlayerPawnBase;
            if (player != null)
            {
                if (player.IsMainChar())
                {
                    GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnMainCharBringUpWeaponFinish>(ItemData.ItemTypeId);
                }
            }
        }

        /// <summary>
        /// Starts the put-down animation and the timer that calls TimerActionDown after
        /// PutDownTime.
        /// </summary>
        void BeginPutDown()
        {
            if (FirstViewAttachment != null)
            {
                if (IsFirstPersonView())
                {
                    // If the first-person model cannot play its put-down clip, it is hidden at
                    // once and the fire modes get the animation-end call right away instead of
                    // after an animation.
                    if (!FirstViewAttachment.PlaySelect(ConstantTable.GetInt(87020) != 0))
                    {
                        FirstViewAttachment.SetVisible(false);

                        if (FirstViewAttachmentAlt != null)
                            FirstViewAttachmentAlt.SetVisible(false);
                        for (int i = 0; i < ConstantTable.GetInt(87040); i++)
                        {
                            if (FireModeList[i] != null)
                            {
                                FireModeList[i].OnPutDownAnimEnd();
                            }
                        }
                    }
                }
            }

            // Replaces any pending bring-up timer, so a put-down issued during a bring-up keeps
            // TimerActionUp from running.
            StopCoroutine(StringTable.Get(61445));

            StartCoroutine(StringTable.Get(61445), new TimerActionParam
            {
                time = ItemWeapon.PutDownTime,
                action = TimerActionDown
            });
        }

        /// <summary>
        /// 放下+放下动画
        /// </summary>
        public virtual void PutDown()
        {
            // Only a weapon that is being raised or is ready can start putting down. It enters
            // Hidden now and reaches PutDown when TimerActionDown runs.
            if (CurrentState == EWeaponState.BringUp
                || CurrentState == EWeaponState.ReadyToFire)
            {
                CurrentState = EWeaponState.Hidden;

                // Marks the pawn as busy putting this weapon down; TimerActionDown, the other
                // branch below and Destroy clear it.
                OwnerPawn.PutDownWeapon = this;

                for (int i = 0; i < ConstantTable.GetInt(87064); i++)
                {
                    if (FireModeList[i] != null)
                    {
                        FireModeList[i].OnPutDown();
                    }
                }

                bool putDownNow = false;

                // Every firing mode is stopped before the model goes away.
                for (int modeId = 0; modeId < ConstantTable.GetInt(87080); modeId++)
                {
                    if (FireModeList[modeId] != null)
                    {
                        if (FireModeList[modeId].IsFiring)
                        {
                            ClientStopFire(modeId);
                        }
                    }
                }

                // A scoped weapon in first person whose model is neither idle nor reloading hands
                // the put-down to WaitDropAim instead of starting it now.
                if (FireModeList[ConstantTable.GetInt(87084)] != null)
                {
                    if (FireModeList[ConstantTable.GetInt(87088)].IsTelescope)
                    {
                        if (FirstViewAttachment != null)
                        {
                            if (FirstViewAttachment.AnimComponent)
                            {
                                if (IsFirstPersonView())
                                {
                                    if (!FirstViewAttachment.AnimComponent.IsPlaying(FirstViewAttachment.IdleAnim) &&
                                        !FirstViewAttachment.AnimComponent.IsPlaying(FirstViewAttachment.ReloadAnim))
                                    {
                                        StartCoroutine("WaitDropAim");

                                        // true here means the put-down was deferred, so
                                        // BeginPutDown is not called below.
                                        putDownNow = true;
                                    }
                                }
                            }
                        }
                    }
                }

                if (!putDownNow)
                {
                    BeginPutDown();
                }
            }
            else
            {
                // Already putting down or put away: there is nothing to animate, so the hand-over
                // happens at once.
                if (OwnerPawn != null)
                {
                    OwnerPawn.PutDownWeapon = null;
                }

                if (PendingWeaponRef != null)
                {
                    PendingWeaponRef.BringUp();
                    PendingWeaponRef = null;
                }
            }

            // A running reload is abandoned without filling the clip, and the pawn's reload
            // animation is updated with a table flag.
            if (Reloading)
            {
                Reloading = false;

                if (OwnerPawn != null)
                    OwnerPawn.PlayReload(MultiAmmoReloadEnabled, ConstantTable.GetInt(87100) != 0);
            }
        }

        /// <summary>
        /// Finishes the put-down started by BeginPutDown and passes control to the pending weapon.
        /// </summary>
        void TimerActionDown()
        {
            CurrentState = EWeaponState.PutDown;

            for (int i = 0; i < ConstantTable.GetInt(87740); i++)
            {
                if (FireModeList[i] != null)
                {
                    FireModeList[i].OnPutDownAnimEnd();
                }
            }
            RefreshVisibility();

            // Cleared before the pending weapon is raised, so the pawn is not left marked as
            // putting down while the next weapon comes up.
            OwnerPawn.PutDownWeapon = null;

            if (PendingWeaponRef != null)
            {
                PendingWeaponRef.BringUp();
                PendingWeaponRef = null;
            }
        }

        #endregion Actions

        #endregion State Handling

        #region Update & Animation

        /// <summary>
        /// Update calls this only while the weapon is ready and in control. It advances a running
        /// reload and completes it once reloadEndTime has passed.
        /// </summary>
        public override void WeaponTick()
        {
            base.WeaponTick();

            if (!OwnerPawn)
                return;

            if (OwnerPawn.Dead)
                return;

            if (Reloading)
            {
                // Fraction of the reload window that has elapsed: start 10.0, end 12.0 and now
                // 11.5 give 0.75. It can exceed 1 on the frame the end is passed.
                reloadProgressValue = (ClockSource.Now() - reloadStartTime)
                    / (reloadEndTime - reloadStartTime);

                if (ClockSource.Now() >= reloadEndTime)
                {
                    // Multi-ammo mode loads one round per window and opens another window while
                    // the clip is short and the reserve is above a table threshold.
                    if (MultiAmmoReloadEnabled)
                    {
                        if (SecureInt.LessThan(PrimaryAmmo, SecureInt.Encode(GetCartridgeCapacity())))
                        {
                            ReloadOneAmmo(ConstantTable.GetInt(87104));
                        }

                        // Need continuous reloading.
                        if (SecureInt.LessThan(PrimaryAmmo, SecureInt.Encode(GetCartridgeCapacity())))
                        {
                            if (DynProperty.CurBulletCount > ConstantTable.GetInt(87108))
                            {
                                // Only the end moves, so ReloadProgress is measured from the first
                                // round and falls back each time a window is added.
                                reloadEndTime = ClockSource.Now() + GetLoadDuration();
                                return;
                            }
                        }

                        Reloading = false;
                        ReloadFinish(ConstantTable.GetInt(87116) != 0);
                    }
                    else
                    {
                        // Single reload: the whole clip is filled at the end. ReloadFinish's own
                        // MaxOutAmmo then finds the clip already topped off and moves nothing
                        // more.
                        Reloading = false;
                        MaxOutAmmo();
                        ReloadFinish(ConstantTable.GetInt(87124) != 0);
                    }
                }
            }
        }

        /// <summary>
        /// 播放装备动画。
        /// </summary>
        public void PlayIdle()
        {
            if (FirstViewAttachment != null)
            {
                if (IsFirstPersonView())
                {
                    FirstViewAttachment.PlayIdle();
                }
            }
        }

        /// <summary>
        /// 播放进入动画。
        /// </summary>
        public void PlaySelect()
        {
            if (FirstViewAttachment != null)
            {
                if (IsFirstPersonView())
                {
                    FirstViewAttachment.PlaySelect(ConstantTable.GetInt(87128) != 0);
                }
            }
        }

        /// <summary>
        /// 播放退出动画。
        /// </summary>
        public void PlayDeselect()
        {
            if (FirstViewAttachment != null)
            {
                if (IsFirstPersonView())
                {
                    FirstViewAttachment.PlaySelect(ConstantTable.GetInt(87132) != 0);
                }
            }
        }

        /// <summary>
        /// 播放换弹动画。
        /// </summary>
        public virtual void PlayReload()
        {
            if (FirstViewAttachment != null)
            {
                if (IsFirstPersonView())
                {
                    // A pre-reload clip plays first when its name is longer than a table length;
                    // OnAnimEnd then chains it into the reload clip.
                    if(FirstViewAttachment.PreReloadAnim.Length > ConstantTable.GetInt(87136))
                    {
                        FirstViewAttachment.PlayPreReload();
                    }
                    else
                    {
                        FirstViewAttachment.PlayReload();
                    }
                }
            }
        }

        public void PlayPostReload()
        {
            if (FirstViewAttachment != null)
            {
                if (IsFirstPersonView())
                {
                    FirstViewAttachment.PlayPostReload();
                }
            }
        }

        /// <summary>
        /// 播放开火准备动画。
        /// </summary>
        public void PlayPrepare(bool isReverse)
        {
            // Without a first-person model in first view, the pawn plays its own prepare
            // animation.
            if (FirstViewAttachment != null && IsFirstPersonView())
            {
                FirstViewAttachment.PlayPrepare();
            }
            else
            {
                OwnerPawn.PlayPrepare(isReverse, ConstantTable.GetInt(87140) != 0);
            }
        }

        /// <summary>
        /// 播放开火动画
        /// </summary>
        /// <returns></returns>
        public override void PlayFire(bool isLoop, int mode)
        {
            base.PlayFire(isLoop, mode);

            if (FirstViewAttachment != null)
            {
                if (IsFirstPersonView())
                {
                    // For the table-selected mode, an alternate first-person model, when present
                    // and the main one is showing, takes over for the fire clip; OnAnimEnd swaps
                    // back when that clip ends.
                    if (mode == ConstantTable.GetInt(87144))
                    {
                        if (FirstViewAttachment.IsVisible && FirstViewAttachmentAlt != null)
                        {
                            FirstViewAttachment.SetVisible(false);
                            FirstViewAttachmentAlt.SetVisible(true);
                            FirstViewAttachmentAlt.PlayFire(isLoop);
                            return;
                        }
                    }

                    FirstViewAttachment.PlayFire(isLoop);
                }
            }
        }

        public override void PlayFire2()
        {
            base.PlayFire2();

            if (FirstViewAttachment != null)
            {
                if (IsFirstPersonView())
                {
                    FirstViewAttachment.PlayFire2();
                }
            }
        }

        public override void PlayFire3()
        {
            base.PlayFire3();

            if (FirstViewAttachment != null)
            {
                if (IsFirstPersonView())
                {
                    FirstViewAttachment.PlayFire3();
                }
            }
        }

        /// <summary>
        /// 当动画结束时的回调函数。
        /// 注意：动画回调接口检测是否正在播放指定动画，
        /// 动画结束时，处于结束播放状态的动画已经不是正在播放的动画了。
        /// </summary>
        /// <param name="anim">结束的动画。</param>
        public override void OnAnimEnd(string anim)
        {
            // Animation ends during a bring-up are ignored, because TimerActionUp handles the end
            // of the bring-up.
            if (CurrentState == EWeaponState.BringUp)
            {
                return;
            }

            if (FirstViewAttachment != null)
            {
                if (FirstViewAttachment.IsVisible)
                {
                    // Multi-ammo reloads loop: each reload or pre-reload end starts another reload
                    // while Reloading holds, otherwise the post-reload clip plays, and its end
                    // returns the model to idle.
                    if (MultiAmmoReloadEnabled)
                    {
                        if (anim == FirstViewAttachment.ReloadAnim || anim == FirstViewAttachment.PreReloadAnim)
                        {
                            if (Reloading)
                            {
                                FirstViewAttachment.PlayReload();
                            }
                            else
                            {
                                PlayPostReload();
                            }
                        }
                        else if (anim == FirstViewAttachment.PostReloadAnim)
                        {
                            PlayIdle();
                        }
                        else
                        {
                            // When any other clip ends, the fire animation restarts only if the
                            // table slot is firing in a continuous, infinite force-reload mode and
                            // the weapon is ready; otherwise idle plays.
                            if (FireModeList[ConstantTable.GetInt(87160)] != null
                                && FireModeList[ConstantTable.GetInt(87164)].IsFiring
                                && FireModeList[ConstantTable.GetInt(87168)].GetReloadMode() != 0
                                && FireModeList[ConstantTable.GetInt(87172)].IsContinuousReload()
                                && FireModeList[ConstantTable.GetInt(87176)].IsInfiniteForceReload()
                                && CurrentState == EWeaponState.ReadyToFire)
                            {
                                PlayFire(FireModeList[ConstantTable.GetInt(87184)].LoopFiringAni > ConstantTable.GetInt(87188), ConstantTable.GetInt(87192));
                            }
                            else
                            {
                                PlayIdle();
                            }
                        }
                    }
                    else
                    {
                        if (AnimationEndNotify != null)
                        {
                            AnimationEndNotify(anim);
                        }

                        // The same loop-or-idle choice, skipped when KeepAnimEndFrame holds the
                        // last frame.
                        if (!mIsKeepAnimEndFrame)
                        {
                            if (FireModeList[ConstantTable.GetInt(87196)] != null
                                && FireModeList[ConstantTable.GetInt(87200)].LoopFiringAni > ConstantTable.GetInt(87204)
                                && FireModeList[ConstantTable.GetInt(87208)].IsInfiniteForceReload()
                                && CurrentState == EWeaponState.ReadyToFire
                                && FireModeList[ConstantTable.GetInt(87216)].IsContinuousReload()
                                && FireModeList[ConstantTable.GetInt(87220)].GetReloadMode() != 0)
                            {
                                PlayFire(FireModeList[ConstantTable.GetInt(87224)].LoopFiringAni > ConstantTable.GetInt(87228), ConstantTable.GetInt(87232));
                            }
                            else
                            {
                                PlayIdle();
                            }
                        }
                    }
                }
                else
                {
                    // The main model is hidden because the alternate one is showing a fire clip;
                    // when that clip ends, the main model returns with its select animation.
                    if (FirstViewAttachmentAlt != null)
                    {
                        if (FirstViewAttachmentAlt.IsVisible)
                        {
                            if (anim == FirstViewAttachmentAlt.FireAnim)
                            {
                                FirstViewAttachment.SetVisible(true);
                                FirstViewAttachmentAlt.SetVisible(false);
                                FirstViewAttachment.PlaySelect(ConstantTable.GetInt(87244) != 0);
                            }
                        }
                    }
                }
            }
        }
        #endregion Update & Animation

        #region Visibility Control

        /// <summary>
        /// First person uses the first-person bone. Otherwise it tries the third-person bone, then
        /// the mesh object at a table index, then the bone found in LoadConfig. With none of these
        /// it logs an error and returns the origin.
        /// </summary>
        public Vector3 GetMuzzleFlashPosition()
        {
            if (IsFirstPersonView())
            {
                if (FirstViewAttachment != null)
                {
                    if (FirstViewAttachment.MuzzleFlashBone != null)
                    {
                        return FirstViewAttachment.MuzzleFlashBone.position;
                    }
                }
            }
            else
            {
                if (ThirdViewAttachment != null)
                {
                    if (ThirdViewAttachment.MuzzleFlashBone != null)
                    {
                        return ThirdViewAttachment.MuzzleFlashBone.position;
                    }

                    if (ThirdViewAttachment.MeshObjs[ConstantTable.GetInt(87248)] != null)
                    {
                        return ThirdViewAttachment.MeshObjs[ConstantTable.GetInt(87252)].transform.position;
                    }
                }
                else if (mMuzzleFlashBone != null)
                {
                    return mMuzzleFlashBone.position;
                }
            }

            Debug.LogError(StringTable.Get(61468));
            return Vector3.zero;
        }

        /// <summary>
        /// 得到（开火时，飞出去的）子弹的起始位置。
        /// </summary>
        /// <returns></returns>
        public override Vector3 GetFirePosition()
        {
            if (IsFirstPersonView())
            {
                // First-person shots start at the main camera, not at the barrel.
                return Camera.main.transform.position;
            }
            return GetMuzzleFlashPosition();
        }

        public void MaxOutAmmo()
        {
            if (!OwnerPawn)
            {
                return;
            }

            // Pours the clip back into the reserve, then refills the clip up to its size. Clip 12,
            // reserve 50, size 30 gives 62, then clip 30 and reserve 32; clip 12 with reserve 3
            // gives clip 15 and reserve 0.
            if (MainFireMode != null)
            {
                DynProperty.CurBulletCount += SecureInt.Decode(PrimaryAmmo);
                int numbulltes = Mathf.Min(DynProperty.CurBulletCount, GetCartridgeCapacity());
                DynProperty.CurBulletCount -= numbulltes;
                PrimaryAmmo = SecureInt.Encode(numbulltes);

                // The same for the second slot, using ReserveAmmo, SecondaryAmmo and that mode's
                // clip size.
                if (FireModeList[ConstantTable.GetInt(87256)] != null)
                {
                    ReserveAmmo += SecureInt.Decode(SecondaryAmmo);
                    numbulltes = Mathf.Min(ReserveAmmo, FireModeList[ConstantTable.GetInt(87260)].ItemWeapon.CartridgeCapacity);
                    ReserveAmmo -= numbulltes;
                    SecondaryAmmo = SecureInt.Encode(numbulltes);
                }
            }
        }

        /// <summary>
        /// Ends a reload. Multi-ammo mode has already loaded its rounds and only updates the pawn's
        /// reload animation; single mode fills the clip.
        /// </summary>
        void ReloadFinish(bool playPostReload)
        {
            Reloading = false;
            if (MultiAmmoReloadEnabled)
            {
                if (OwnerPawn != null)
                    OwnerPawn.PlayReload(MultiAmmoReloadEnabled, ConstantTable.GetInt(87268) != 0);
            }
            else
            {
                MaxOutAmmo();
            }
        }

        /// <summary>
        /// A second call during a reload is ignored. It sets progress to a table value, notifies
        /// the fire modes, plays the first-person and pawn reload clips, and opens a window of
        /// GetLoadDuration that WeaponTick watches.
        /// </summary>
        public override void StartReload()
        {
            if (Reloading)
                return;
            Reloading = true;
            reloadProgressValue = ConstantTable.GetFloat(87276);

            for (int modeId = 0; modeId < ConstantTable.GetInt(87288); modeId++)
            {
                if (FireModeList[modeId] != null)
                {
                    FireModeList[modeId].OnReloadStart();
                }
            }

            PlayReload();
            if (OwnerPawn != null)
                OwnerPawn.PlayReload(MultiAmmoReloadEnabled, ConstantTable.GetInt(87292) != 0);
            reloadStartTime = ClockSource.Now();
            reloadEndTime = ClockSource.Now() + GetLoadDuration();
        }

        /// <summary>
        /// 本地化武器初始化。
        /// </summary>
        void InitAppearanceHolster()
        {
            if (OwnerPawn == null)
            {
                Debug.LogError(StringTable.Get(61523));
                return;
            }

            // Each missing third-person model is built on its own named holder object kept across
            // scene loads.
            if (ThirdViewAttachment == null)
            {
                GameObject weaponHolder = new GameObject();
                weaponHolder.name = StringTable.Get(61642) + this.name;
                GameObject.DontDestroyOnLoad(weaponHolder);
                ThirdViewAttachment = weaponHolder.AddComponent<WeaponAttachment3rd>();
                ThirdViewAttachment.Init(this, ItemWeapon);
            }

            if (ThirdViewLeftHandAttachment == null)
            {
                // A left-hand model is created only when the item's left-hand model id is above a
                // table threshold.
                if (ItemWeapon.LeftHandModel > ConstantTable.GetInt(87296))
                {
                    GameObject weaponHolder = new GameObject();
                    weaponHolder.name = StringTable.Get(61677) + this.name;
                    GameObject.DontDestroyOnLoad(weaponHolder);
                    ThirdViewLeftHandAttachment = weaponHolder.AddComponent<WeaponAttachment3rd>();
                    ThirdViewLeftHandAttachment.Init(this, ItemWeapon);
                }
            }
        }

        /// <summary>
        /// 玩家武器初始化。
        /// </summary>
        void InitPlayerHolster()
        {
            if (OwnerPawn == null)
            {
                Debug.LogError(StringTable.Get(61734));
                return;
            }

            // Player owners get only the first-person model here; it is created once and reused on
            // later calls.
            if (FirstViewAttachment == null)
            {
                GameObject weaponHolder = new GameObject();
                weaponHolder.name = StringTable.Get(61853) + this.name;
                GameObject.DontDestroyOnLoad(weaponHolder);
                FirstViewAttachment = weaponHolder.AddComponent<WeaponAttachment1st>();
                FirstViewAttachment.Init(this, ItemWeapon);
            }
        }

        /// <summary>
        /// 是否显示第三人称武器模型。
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowThirdAttachment(bool isShow)
        {
            if (ThirdViewAttachment != null)
            {
                ThirdViewAttachment.SetVisible(isShow);
            }

            if (ThirdViewLeftHandAttachment != null)
            {
                ThirdViewLeftHandAttachment.SetVisible(isShow);
            }
        }

        /// <summary>
        /// 是否显示第一人称武器模型。
        /// </summary>
        /// <param name="isShow"></param>
        public override void ShowFirstAttachment(bool isShow)
        {
            if (FirstViewAttachment != null)
            {
                FirstViewAttachment.SetVisible(isShow);
            }            
        }

        public override void RefreshVisibility()
        {
            // While a first-person model exists, every refresh sends OnPutDown to each fire mode
            // before visibility is decided.
            if (FirstViewAttachment != null)
            {
                for (int i = 0; i < ConstantTable.GetInt(87308); i++)
                {
                    if (FireModeList[i] != null)
                    {
                        FireModeList[i].OnPutDown();
                    }
                }
            }

            bool isFirstOn = false, isThirdViewOn = false;
            // The first-person model shows only in first view, with a living owner, outside
            // Hidden, and while the pawn holds this weapon or none.
            if (IsFirstPersonView() && !OwnerPawn.Dead)
            {
                if (CurrentState != EWeaponState.Hidden)
                {
                    if (OwnerPawn.Weapon == null || OwnerPawn.Weapon == this)
                    {
                        if (FirstViewAttachment != null)
                        {
                            isFirstOn = true;
                        }
                    }
                }
            }
            else if (!OwnerPawn.Dead && CurrentState != EWeaponState.Hidden)
            {
                // Otherwise the third-person models show when the owner is alive and the weapon is
                // not in Hidden; a dead owner shows neither.
                if (ThirdViewAttachment != null)
                {
                    isThirdViewOn = true;
                }
            }

            if (FirstViewAttachment != null)
            {
                // Only a change calls SetVisible. When the model appears, idle replays unless a
                // bring-up or reload clip is running, and the alternate model is hidden in either
                // case.
                if (FirstViewAttachment.IsVisible != isFirstOn)
                {
                    FirstViewAttachment.SetVisible(isFirstOn);

                    if (isFirstOn)
                    {
                        if (FirstViewAttachment.AnimComponent != null)
                        {
                            if (!FirstViewAttachment.AnimComponent.IsPlaying(FirstViewAttachment.BringUpAnim))
                                if (!FirstViewAttachment.AnimComponent.IsPlaying(FirstViewAttachment.ReloadAnim)) FirstViewAttachment.PlayIdle();
                        }
                    }

                    if (FirstViewAttachmentAlt != null)
                    {
                        FirstViewAttachmentAlt.SetVisible(false);
                    }
                }
            }

            if (ThirdViewAttachment != null)
            {
                ThirdViewAttachment.SetVisible(isThirdViewOn);
            }

            if (ThirdViewLeftHandAttachment != null)
            {
                ThirdViewLeftHandAttachment.SetVisible(isThirdViewOn);
            }
        }
		#endregion Visibility Control

		#region Mode Control

		/// <summary>
		/// Maps the parsed item type to a float from the table, with a table default for every
		/// other type.
		/// </summary>
		protected virtual float GetItemTypeFloat()
        {
            ItemType parsedItemType = ItemTypeUtil.ParseItemType((uint)ItemData.ItemTypeId);
            int itemType = (int)parsedItemType;

            if (itemType == ConstantTable.GetInt(87340))
                return ConstantTable.GetFloat(87368);
            if (itemType == ConstantTable.GetInt(87344))
                return ConstantTable.GetFloat(87372);
            if (itemType == ConstantTable.GetInt(87348))
                return ConstantTable.GetFloat(87376);
            if (itemType == ConstantTable.GetInt(87352))
                return ConstantTable.GetFloat(87380);
            if (itemType == ConstantTable.GetInt(87356))
                return ConstantTable.GetFloat(87384);
            if (itemType == ConstantTable.GetInt(87360))
                return ConstantTable.GetFloat(87388);
            if (itemType == ConstantTable.GetInt(87364))
                return ConstantTable.GetFloat(87392);
            return ConstantTable.GetFloat(87396);
        }

        protected virtual void OnWmdFireBlocked() { }

        /// <summary>
        /// True when any pawn not on the owner's team is within FireRange; Update uses it to hold
        /// off the automatic reload of a short clip.
        /// </summary>
        private bool IfEnemyNearby()
        {
            foreach (PawnBase pawn in OwnerPawn.GameLevel.GetPawns<PawnBase>())
            {
                if (!pawn.IsTeammate(OwnerPawn) && Vector3.Distance(pawn.Position, OwnerPawn.Position) < FireRange)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Turns elapsed frame time into whole refilled rounds, carrying the leftover time forward
        /// in ncyield.
        /// </summary>
        private static void UpdateYield(float delta, Weapon weapon, float refillRate, float yield, out float ncyield)
        {
            ncyield = yield;

            if (weapon.MainFireMode)
            {
                // Fire modes with reload mode 0 get no refill, and the carried time comes back
                // unchanged.
                if (weapon.MainFireMode.GetReloadMode() == 0)
                {
                    return;
                }
            }

            int maxCarry = weapon.MaxBulletCarry;
            // origin counts the reserve plus the clip.
            int origin = weapon.DynProperty.CurBulletCount + weapon.GetAmmoAmount(ConstantTable.GetInt(87492));
            int missing = maxCarry - origin;

            // Seconds per refilled round.
            float wPutout = ConstantTable.GetFloat(87496) / refillRate;

            // Example: with wPutout 0.5, yield 0.3 and delta 0.4, numf is 1.4 and num is 1, and
            // 0.2 seconds carry over. When nothing is missing the carried time comes back
            // unchanged, so it does not build up.
            if (missing != 0)
            {
                float numf = (yield + delta) / wPutout;
                int num = Mathf.FloorToInt(numf);

                // Caps the rounds at the gap to MaxBulletCarry.
                if (num >= missing)
                {
                    num = missing;
                }

                if (num > ConstantTable.GetInt(87500))
                {
                    weapon.DynProperty.CurBulletCount += num;
                    // MaxOutAmmo then tops the clip up from the larger reserve.
                    weapon.MaxOutAmmo();
                }

                ncyield = (numf - num) * wPutout;
            }
        }

        /// <summary>
        /// Waits a table delay, then once per frame while the weapon is put away feeds the frame
        /// time to UpdateYield; each run starts its carried time from a table value.
        /// </summary>
        private IEnumerator RefillRoutine()
        {
            isRefilling = true;
            refillYield = ConstantTable.GetFloat(232150);
            yield return new WaitForSeconds(ConstantTable.GetFloat(232154));

            while (CurrentState == EWeaponState.PutDown)
            {
                yield return new WaitForEndOfFrame();

                // Checked again after the wait, because the state can change while the frame ends.
                if (CurrentState == EWeaponState.PutDown)
                {
                    float newYield;
                    UpdateYield(Time.deltaTime, this, mRefillRate, refillYield, out newYield);
                    refillYield = newYield;
                }
            }

            isRefilling = false;
        }

        /// <summary>
        /// Starts the refill routine only for a put-away weapon with no routine already running.
        /// </summary>
        private void SyncBullet()
        {
            if (CurrentState == EWeaponState.PutDown)
            {
                if (!isRefilling)
                {
                    StartCoroutine(RefillRoutine());
                }
            }
        }

        #endregion Mode Control

        /// <summary>
        /// Per-frame driver: refill when the weapon is not ready; when it is ready, mode switching,
        /// reload timing, forced reloads and fire input.
        /// </summary>
        public void Update()
        {
            // Any state other than ReadyToFire skips input and reload timing; only a put-away
            // weapon refills.
            if (CurrentState != EWeaponState.ReadyToFire)
            {
                SyncBullet();
                return;
            }

            // A table key cycles the fire modes whenever the weapon is ready, before the ownership
            // checks below.
            if (Input.GetKeyDown((KeyCode)ConstantTable.GetInt(87512)))
            {
                ChangeToNextMode();
            }

            if (OwnerPawn)
            {
                if (object.ReferenceEquals(OwnerPawn.Weapon, this))
                {
                    if (!OwnerPawn.DisabledAttack)
                    {
                        // Runs for pawns with no controller, or when the controller is viewing
                        // this pawn.
                        if (!OwnerPawn.Owner || ((PlayerController)OwnerPawn.Owner).Viewer == OwnerPawn)
                        {
                            WeaponTick();

                            if (IsLocalControlled())
                            {
                                // Input is read only after the bring-up clip has finished and
                                // while no reload runs.
                                if (IsCanFire() && CurrentState == EWeaponState.ReadyToFire && !Reloading)
                                {
                                    // 这里处理枪的输入，记录按键状况到数组中。
                                    KeyDownAry(mCurrInputKeys);

                                    // isFire is the automatic-reload wish. It is set when the
                                    // owner is alive, the mouse is not in a UI input, the clip is
                                    // short, the reserve is above a threshold and no enemy is
                                    // near; a burst mode whose IfCanShockAfterBolt holds replaces
                                    // it with a table flag.
                                    bool isFire = false;
                                    if (!OwnerPawn.Dead)
                                    {
                                        if (!UISystem.UIManager.MouseInInput())
                                        {
                                            // 当前子弹是否小于 弹夹数
                                            if (GetAmmoAmount(ConstantTable.GetInt(87524)) < GetCartridgeCapacity())
                                            {
                                                if (DynProperty.CurBulletCount > ConstantTable.GetInt(87528))
                                                {
                                                    if (!IfEnemyNearby())
                                                    {
                                                        isFire = true;

                                                        if (FireMode[ConstantTable.GetInt(87536)] != null)
                                                        {
                                                            if (FireMode[ConstantTable.GetInt(87540)] is BurstFireComponent)
                                                            {
                                                                if ((FireMode[ConstantTable.GetInt(87544)] as BurstFireComponent).IfCanShockAfterBolt())
                                                                {
                                                                    isFire = ConstantTable.GetInt(87548) != 0;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Forced-reload handling is skipped while the table slot
                                    // reports overload.
                                    if (!FireModeList[ConstantTable.GetInt(87552)].IsOverloaded())
                                    {
                                        bool forceReloaded = false;

                                        if (!Reloading)
                                        {
                                            if (FireModeList[ConstantTable.GetInt(87556)] != null)
                                            {
                                                if (FireModeList[ConstantTable.GetInt(87560)].GetReloadMode() > ConstantTable.GetInt(87564))
                                                {
                                                    // A reload is forced when the mode does not use
                                                    // infinite force reload, when the automatic wish
                                                    // holds and the key in a table slot is up, or when a
                                                    // reload was requested.
                                                    if (!FireModeList[ConstantTable.GetInt(87568)].IsInfiniteForceReload()
                                                        || (isFire && !mCurrInputKeys[ConstantTable.GetInt(87572)])
                                                        || ReloadRequested)
                                                    {
                                                        if (CanForceReload())
                                                        {
                                                            // 如果还有子弹就换弹
                                                            if (DynProperty.CurBulletCount > ConstantTable.GetInt(87576))
                                                            {
                                                                StartReload();
                                                            }
                                                            else if (!FireModeList[ConstantTable.GetInt(87580)].IsInfiniteForceReload())
                                                            {
                                                                // Clip short and reserve empty: IsWMD pawns call the
                                                                // hook, while others play the empty sound once per
                                                                // press and stop firing. The pawn then switches
                                                                // weapon using a table flag.
                                                                if (IsWMD && OwnerPawn is Pawn)
                                                                {
                                                                    OnWmdFireBlocked();
                                                                }
                                                                else
                                                                {
                                                                    if (mCurrInputKeys[ConstantTable.GetInt(87584)] && !isContinuousShock)
                                                                    {
                                                                        isContinuousShock = true;
                                                                        AnimEventHandler animEventHandler = GetAnimEventHandler();
                                                                        if (animEventHandler != null)
                                                                        {
                                                                            animEventHandler.PlayWeaponSound((SoundType)ConstantTable.GetInt(87592));
                                                                        }
                                                                    }
                                                                    else if (!mCurrInputKeys[ConstantTable.GetInt(87596)] && isContinuousShock)
                                                                    {
                                                                        isContinuousShock = false;
                                                                    }

                                                                    if (FireModeList[ConstantTable.GetInt(87604)] != null)
                                                                    {
                                                                        if (FireModeList[ConstantTable.GetInt(87608)].IsFiring)
                                                                        {
                                                                            ClientStopFire(ConstantTable.GetInt(87612));
                                                                        }
                                                                    }
                                                                }

                                                                Pawn pawn = OwnerPawn as Pawn;
                                                                if (pawn != null)
                                                                {
                                                                    pawn.SwitchWeapon(ConstantTable.GetInt(87616) != 0);
                                                                }
                                                            }
                                                            // After a forced reload, keys are overwritten with
                                                            // table values, so the edge check below sees the
                                                            // chosen state instead of the mouse.
                                                            mCurrInputKeys[ConstantTable.GetInt(87620)] = ConstantTable.GetInt(87624) != 0;
                                                            mCurrInputKeys[ConstantTable.GetInt(87628)] = ConstantTable.GetInt(87632) != 0;
                                                            mCurrInputKeys[ConstantTable.GetInt(87636)] = ConstantTable.GetInt(87640) != 0;
                                                            ReloadRequested = false;
                                                            forceReloaded = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // Otherwise, when the scope state equals a table value,
                                        // the table slot gets OnReloadStart and the pending
                                        // request is dropped.
                                        if (!forceReloaded && (!FireModeList[ConstantTable.GetInt(87648)].IsInfiniteForceReload() || isFire))
                                        {
                                            if ((int)TelescopeStateValue == ConstantTable.GetInt(87652))
                                            {
                                                if (FireModeList[ConstantTable.GetInt(87656)] != null)
                                                {
                                                    FireModeList[ConstantTable.GetInt(87660)].OnReloadStart();
                                                    ReloadRequested = false;
                                                }
                                            }
                                        }
                                    }

                                    #region Press Input

                                    if (IsInputFiring)
                                    {
                                        mCurrInputKeys[ConstantTable.GetInt(87668)] = ConstantTable.GetInt(87672) != 0;
                                    }

                                    // 检测枪的开火状态。
                                    for (int modeId = 0; modeId < ConstantTable.GetInt(87684); modeId++)
                                    {
                                        // Only changes act: a mode that is firing with its key up
                                        // stops, and one that is idle with its key down starts, so
                                        // holding a key calls ClientStartFire once.
                                        if (FireModeList[modeId] != null)
                                        {
                                            if (FireModeList[modeId].IsFiring && !mCurrInputKeys[modeId])
                                            {
                                                ClientStopFire(modeId);
                                            }
                                            else if (!FireModeList[modeId].IsFiring && mCurrInputKeys[modeId])
                                            {
                                                ClientStartFire(modeId);
                                            }
                                        }
                                    }

                                    #endregion Press Input
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
