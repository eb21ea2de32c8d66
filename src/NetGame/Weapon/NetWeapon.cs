/*
 * Client-side behaviour of one networked weapon. It builds a fire-mode object from the weapon's
 * item type and tracks a state machine that moves Hidden → BringUp → ReadyToFire → PutDown →
 * Hidden through timed callbacks. Each tick it samples input to start or stop fire modes or to ask
 * the server for a reload. It also creates first- and third-person attachment objects and routes
 * animations and muzzle positions through whichever view is active. Static data and ammo arrive
 * through RespondStaticData, and server RPC handlers then overwrite clip, bag, reload and refill
 * state. Tick drives everything: base tick, then WeaponTimer, then WeaponTick.
 */
using System;
using GameBase;
using NetGame.Data;
using NetGame.Event;
using NetGame.Player;
using NetGame.Weapon.WeapFire;
using NetGame.WeaponApp;
using ShareCode.AC;
using UISystem;
using UnityEngine;
using Util;

namespace NetGame.Weapon
{
    /// <summary>
    /// Extends NetWeaponBase with view-dependent attachments, a bring-up/put-down cycle that can
    /// hand over to a pending weapon, local fire and reload input handling, and ammo helpers. These
    /// helpers treat GetMaxAmmoInBag as the total capacity including the clip, so a full weapon
    /// holds max-clip rounds in the clip and max-bag minus max-clip in the bag.
    /// </summary>
    public class NetWeapon : NetWeaponBase
    {
        #region Variable

        /// <summary>
        /// Signature for listeners of AnimationEndNotify; the argument is the name of the
        /// first-person animation that just ended.
        /// </summary>
        public delegate void AnimationEndHandler(String animName);

        /// <summary>
        /// Shared by BringUp and PutDown to delay the state change to ReadyToFire or Hidden by the
        /// configured time; Tick advances it before WeaponTick runs.
        /// </summary>
        protected TickTimer WeaponTimer = new TickTimer();
        protected bool[] FireInputs = new bool[(UInt16)EFireMode.MODE_NUM];
        /// <summary>
        /// Filled from the HideCrossHair config value in LoadConfig and writable through the
        /// IsHideCrossHair setter; it is only one of several inputs that can hide the crosshair.
        /// </summary>
        protected bool hideCrossHairFlag = false;
        /// <summary>
        /// Turned on by RPC_AC_StartRefillAmmo and off by RPC_AC_StopRefillAmmo; while false,
        /// TickRefill does nothing.
        /// </summary>
        private bool ComboEnergyFlux = false;
        /// <summary>
        /// Leftover refill time carried between frames by UpdateBullets, stored in seconds (the
        /// fractional amount divided by the refill rate) so partial rounds are not lost; both
        /// refill RPCs reset it to zero.
        /// </summary>
        private float MonsterRefillEnergyFlux = 0;

        /// <summary>
        /// Backing delegate for AnimationEndNotify, invoked from OnAnimEnd only on the single-ammo
        /// reload path.
        /// </summary>
        private AnimationEndHandler _animationEndNotify;

        #endregion

        #region SerializeData

        /// <summary>
        /// Starts at Hidden, so the first BringUp call passes its Hidden/PutDown check and runs the
        /// full bring-up sequence.
        /// </summary>
        private WeaponState _state = WeaponState.Hidden;

        /// <summary>
        /// Read by RefreshVisibility: when a third-person attachment becomes visible and this is
        /// set, the weapon is taken off the instigator's back.
        /// </summary>
        private NetWeapon _previousWeapon = null;

        /// <summary>
        /// Weapon to bring up once this one finishes putting down; PutDown calls its BringUp and
        /// then clears this reference, either right away or in the put-down timer callback.
        /// </summary>
        private NetWeapon _pendingWeapon = null;

        private string _dropType;

        private uint _originalCid;

        /// <summary>
        /// Replicated order for weapon selection, updated by __proxySelectSquenceChanged; negative
        /// values and int.MaxValue mark the weapon as not selectable in the UI.
        /// </summary>
        private int _selectSequence;

        private float _bringUpTime = 0;

        /// <summary>
        /// Set from PumpAm == 1 in LoadConfig. It switches reloading to the pre-reload, reload and
        /// post-reload animation chain, and HandleFireInput keeps sampling input while a reload is
        /// running.
        /// </summary>
        private bool _isMultiAmmoReload = false;

        /// <summary>
        /// Set locally when HandleFireInput sends a reload request. RPC_AC_ReloadFinish or
        /// RPC_AC_ReloadFinishWithAmmonInClip clears it, and so does PutDown, which also stops the
        /// instigator's reload effect.
        /// </summary>
        private bool _isReloading = false;

        private float _reloadStartTime;

        private float _reloadFinishTime;

        private float _reloadProgress;

        /// <summary>
        /// Decides what happens when the weapon is empty and the bag holds no ammo: a weapon
        /// flagged this way is dropped, any other makes the owner switch weapons.
        /// </summary>
        private bool _isWMD = false;

        /// <summary>
        /// When true, __tickFiring marks the current mode as firing regardless of any key or target
        /// check.
        /// </summary>
        private bool _isInputFiring = false;

        private bool _isInvalid = false;

        /// <summary>
        /// First-person attachment, created only when the owner is the main character; many
        /// animation and visibility calls do nothing while it is null.
        /// </summary>
        private WeapAttachment _attachment1st;
        /// <summary>
        /// Third-person attachment created when AppearanceId1 is positive. Its creation callback
        /// marks the weapon appearance ready, and it supplies the third-person muzzle position and
        /// anim events.
        /// </summary>
        private WeapAttachment _attachment3rdRH; //这个是右手武器
        /// <summary>
        /// Optional second third-person attachment, created only when AppearanceId2 is positive;
        /// its visibility always follows the right-hand one.
        /// </summary>
        private WeapAttachment _attachment3rdLH; //这个是左手武器


        /// <summary>
        /// When true, OnAnimEnd on the single-ammo path leaves the finished animation in place
        /// instead of looping fire or returning to idle; it is also passed to the instigator's
        /// PlayPrepare.
        /// </summary>
        private bool _isKeepAnimEndFrame = false;

        private bool _isDisableRunFire = false;
        private bool _isSnipingRifle = false;


        /// <summary>
        /// Listeners are called with the animation name each time a first-person animation ends on
        /// a weapon whose IsMultiAmmoReload is false.
        /// </summary>
        public event AnimationEndHandler AnimationEndNotify
        {
            add { _animationEndNotify += value; }
            remove { _animationEndNotify -= value; }
        }

        #endregion

        #region Variable Access

        public WeaponState State
        {
            get { return _state; }
            protected set { _state = value; }
        }

        public NetWeapon PreviousWeapon
        {
            get { return _previousWeapon; }
            set { _previousWeapon = value; }
        }

        public NetWeapon PendingWeapon
        {
            get { return _pendingWeapon; }
            set { _pendingWeapon = value; }
        }

        public String DropType
        {
            get { return _dropType; }
            protected set { _dropType = value; }
        }


        public uint OriginalCid
        {
            get { return _originalCid; }
            set { _originalCid = value; }
        }

        public int SelectSequence
        {
            get { return _selectSequence; }
            set { _selectSequence = value; }
        }

        /// <summary>
        /// Example: a non-null weapon type with sequence 0 or 5 is selectable, while a sequence of
        /// -1 or int.MaxValue is not, whatever the item type.
        /// </summary>
        public bool IsUISelectable
        {
            get
            {
                return !WeaponTypeUtil.IsNullWeapon(PropertyStatic.WeaponBaseId.ItemTypeId)
                       && SelectSequence >= 0 && SelectSequence != int.MaxValue;
            }
        }

        public float BringUpTime
        {
            get { return _bringUpTime; }
            protected set { _bringUpTime = value; }
        }

        public bool IsMultiAmmoReload
        {
            get { return _isMultiAmmoReload; }
            protected set { _isMultiAmmoReload = value; }
        }

        public bool IsReloading
        {
            get { return _isReloading; }
            protected set { _isReloading = value; }
        }

        public float ReloadStartTime
        {
            get { return _reloadStartTime; }
            protected set { _reloadStartTime = value; }
        }


        public float ReloadFinishTime
        {
            get { return _reloadFinishTime; }
            protected set { _reloadFinishTime = value; }
        }

        public float ReloadProgress
        {
            get { return _reloadProgress; }
            protected set { _reloadProgress = value; }
        }


        public bool IsWMD
        {
            get { return _isWMD; }
            set { _isWMD = value; }
        }

        public bool IsInputFiring
        {
            get { return _isInputFiring; }
            set { _isInputFiring = value; }
        }


        public bool IsInvalid
        {
            get { return _isInvalid; }
            set { _isInvalid = value; }
        }

        public bool IsSnipingRifle
        {
            get { return _isSnipingRifle; }
            protected set { _isSnipingRifle = value; }
        }

        public WeapAttachment Attachment1st
        {
            get { return _attachment1st; }
            protected set { _attachment1st = value; }
        }

        public WeapAttachment Attachment3rdRH
        {
            get { return _attachment3rdRH; }
            protected set { _attachment3rdRH = value; }
        }

        public WeapAttachment Attachment3rdLH
        {
            get { return _attachment3rdLH; }
            protected set { _attachment3rdLH = value; }
        }

        public bool IsKeepAnimEndFrame
        {
            get { return _isKeepAnimEndFrame; }
            set { _isKeepAnimEndFrame = value; }
        }

        public bool IsDisableRunFire
        {
            get { return _isDisableRunFire; }
            set { _isDisableRunFire = value; }
        }

        #region

        /// <summary>
        /// True when the static Automatic property equals 1; BringUp copies it into the input
        /// manager's automatic-fire setting for the first sniping rifle type.
        /// </summary>
        public bool IsSnipingRifleAutomatic
        {
            get { return (PropertyStatic.Automatic == 1); }
        }

        /// <summary>
        /// Read from global config on every access, so changes to that config value take effect
        /// without reloading the weapon.
        /// </summary>
        public static bool IsSnipingRifleAutoFire
        {
            get { return ConfigData.Instance.GetValue(ConfigData.ConfigEnum.SNIPINGRIFLE_WMD_AUTO_FIRE) == 1; }
        }

        #endregion

        #region Bone

        /// <summary>
        /// Bone named CASEJECT found in the instigator's hierarchy by SetupAppearance when the
        /// weapon has no appearance id; GetMuzzleFlashPosition uses it in third person only when
        /// there is no right-hand attachment.
        /// </summary>
        public Transform MuzzleFlashBone { get; protected set; }

        #endregion

        /// <summary>
        /// The crosshair is hidden if the base says so, if the flag is set, or if there is no
        /// visible first-person attachment, so it stays hidden in third person; the setter writes
        /// only the flag.
        /// </summary>
        public override bool IsHideCrossHair
        {
            get
            {
                return base.IsHideCrossHair || hideCrossHairFlag
                       || Attachment1st == null || !Attachment1st.IsVisible;
            }
            set { hideCrossHairFlag = value; }
        }

        /// <summary>
        /// The HUD reload indicator follows the local IsReloading flag, which is set as soon as a
        /// reload is requested, before the server confirms it.
        /// </summary>
        public override bool IsHudReloading
        {
            get { return IsReloading; }
        }


        #endregion

        #region MonoBehavior

        /// <summary>
        /// Weapon movement is not replicated; the weapon can be dropped.
        /// </summary>
        public NetWeapon()
        {
            IsReplicateMovement = false;
            IsDroppable = true;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Tear-down order: PutDown stops any reload and hands off to a pending weapon, the owner
        /// forgets this weapon, attachment objects are destroyed at once and their references
        /// nulled, and only then does the base clean up.
        /// </summary>
        public override void Destroy()
        {
            PutDown();

            var owner = Instigator as NetPlayerPawnBase;
            if (owner != null)
            {
                // Removing the weapon from CarryWeapons happens before the main-character event
                // fires, so listeners see the updated weapon list.
                owner.CarryWeapons.Remove(this);

                if (owner.IsMainChar)
                    EventCenter.Instance.Trigger<OnNetMainCharWeaponDestroy>(this);
            }

            if (Attachment1st != null)
            {
                // DestroyImmediate is used because the attachments were marked DontDestroyOnLoad
                // and would otherwise outlive the weapon.
                UnityEngine.Object.DestroyImmediate(Attachment1st.gameObject);
                Attachment1st = null;
            }

            if (Attachment3rdRH != null)
            {
                UnityEngine.Object.DestroyImmediate(Attachment3rdRH.gameObject);
                Attachment3rdRH = null;
            }

            if (Attachment3rdLH != null)
            {
                UnityEngine.Object.DestroyImmediate(Attachment3rdLH.gameObject);
                Attachment3rdLH = null;
            }
            base.Destroy();
        }

        /// <summary>
        /// Derives flags from PropertyStatic, builds fire modes, then gives every existing mode a
        /// full load. For example, with max bag 120 and max clip 30, the clip is set to 0 and the
        /// bag to 120, then MaxOutAmmo moves 30 rounds into the clip, leaving 30/90.
        /// </summary>
        public override void LoadConfig()
        {
            base.LoadConfig();

            IsMultiAmmoReload = (PropertyStatic.PumpAm == 1);

            hideCrossHairFlag = (PropertyStatic.HideCrossHair == 1);

            // Only the first sniping rifle item type sets this flag, although both sniping rifle
            // types get the change-mode fire class.
            IsSnipingRifle = (uint) ItemTypeUtil.ParseItemType(PropertyStatic.WeaponBaseId.ItemTypeId) ==
                             (uint) ItemType.EItemType_WMD_SNIPINGRIFLE;

            // Must run before the loop below, which reads the FireMode entries this call fills.
            CreateWeaponFire();


            for (var i = (byte) 0; i < (byte) EFireMode.MODE_NUM; i += 1)
            {
                if (FireMode[i] != null)
                {
                    FireMode[i].LoadConfig();
                    //工具栏显示大部分都是满子弹状态
                    SetAmmoInClip(i, 0);
                    SetAmmoInBag(i, GetMaxAmmoInBag(i));
                    MaxOutAmmo(i);
                }
            }
        }

        /// <summary>
        /// Chooses a fire class name per mode by item type and creates each one by reflection. Only
        /// the normal mode gets a name here, so the other FireMode entries are not touched; if a
        /// name cannot be resolved, that entry also keeps its current value.
        /// </summary>
        public virtual void CreateWeaponFire()
        {
            //初始化武器属性
            string[] WeaponTypeClassName = new string[(UInt16)EFireMode.MODE_NUM];
            // Default for item types the switch does not list; several listed cases also map back
            // to this same class.
            WeaponTypeClassName[(byte)EFireMode.MODE_NORMAL] = "NetGame.Weapon.WeapFire.NetWeapFireNormal";

            var itemType = ItemTypeUtil.ParseItemType(PropertyStatic.WeaponBaseId.ItemTypeId);
            switch (itemType)
            {
                case ItemType.EItemType_WMD_KATANA:
                    {
                        WeaponTypeClassName[(byte)EFireMode.MODE_NORMAL] = "NetGame.Weapon.WeapFire.NetWeapFireKatana";
                    }
                    break;
                case ItemType.EItemType_WMD_KATANA_2:
                    {
                        WeaponTypeClassName[(byte)EFireMode.MODE_NORMAL] = "NetGame.Weapon.WeapFire.NetWeapFireMonsterKatana";
                    }
                    break;
                case ItemType.EItemType_WMD_TERRIER:
                    {
                        WeaponTypeClassName[(byte)EFireMode.MODE_NORMAL] = "NetGame.Weapon.WeapFire.NetWeapFireTerrier";
                    }
                    break;
                case ItemType.EItemType_WMD_ARROW:
                    {
                        WeaponTypeClassName[(byte)EFireMode.MODE_NORMAL] = "NetGame.Weapon.WeapFire.NetWeapFireNormal";
                    }
                    break;
                case ItemType.EItemType_WMD_SAW:
                    {
                        WeaponTypeClassName[(byte)EFireMode.MODE_NORMAL] = "NetGame.Weapon.WeapFire.NetWeapFireMonsterSaw";
                    }
                    break;
                case ItemType.EItemType_WMD_ARMBLADE:
                case ItemType.EItemType_WMD_ARMBLADE_2:
                    {
                        WeaponTypeClassName[(byte)EFireMode.MODE_NORMAL] = "NetGame.Weapon.WeapFire.NetWeapFireArmBlade";
                    }
                    break;
                case ItemType.EItemType_WMD_NET_LASERARMBLADE:
                    {
                        WeaponTypeClassName[(byte)EFireMode.MODE_NORMAL] = "NetGame.Weapon.WeapFire.NetWeapFireArmBlade";
                    }
                    break;
                case ItemType.EItemType_WMD_TERRIER_2:
                    {
                        WeaponTypeClassName[(byte)EFireMode.MODE_NORMAL] = "NetGame.Weapon.WeapFire.NetWeapFireNormal";
                    }
                    break;
                case ItemType.EItemType_WMD_KATANA_3:
                    {
                        WeaponTypeClassName[(byte)EFireMode.MODE_NORMAL] = "NetGame.Weapon.WeapFire.NetWeapFireKatana";
                    }
                    break;
                case ItemType.EItemType_WMD_HOLYARROW:
                    {
                        WeaponTypeClassName[(byte)EFireMode.MODE_NORMAL] = "NetGame.Weapon.WeapFire.NetWeapFireHolyArrow";
                    }
                    break;
                case ItemType.EItemType_WMD_SNIPINGRIFLE:
                    {
                        WeaponTypeClassName[(byte)EFireMode.MODE_NORMAL] = "NetGame.Weapon.WeapFire.NetWeapFireChangeMode";
                    }
                    break;
                case ItemType.EItemType_WMD_LASERARMBLADE:
                    {
                        WeaponTypeClassName[(byte)EFireMode.MODE_NORMAL] = "NetGame.Weapon.WeapFire.NetWeapFireArmBlade";
                    }
                    break;
                case ItemType.EItemType_WMD_SNIPINGRIFLE_2:
                    {
                        WeaponTypeClassName[(byte)EFireMode.MODE_NORMAL] = "NetGame.Weapon.WeapFire.NetWeapFireChangeMode";
                    }
                    break;

            }

            // Each resolved type is instantiated and bound to this weapon and its mode index
            // before any config is loaded into it.
            for (var i = (byte)EFireMode.MODE_NORMAL; i < (byte)EFireMode.MODE_NUM; i += 1)
            {
                if (!String.IsNullOrEmpty(WeaponTypeClassName[i]))
                {
                    // The names carry no assembly, so Type.GetType looks them up only in the
                    // calling assembly and the core library.
                    var type = Type.GetType(WeaponTypeClassName[i]);
                    if (type != null)
                    {
                        FireMode[i] = Activator.CreateInstance(type) as NetWeapFire;
                        FireMode[i].Initialize(this, (EFireMode)i);
                    }
                }
            }
        }

        /// <summary>
        /// Reads one int, the selection sequence, from the replication stream. If it changed, it
        /// stores it and, for the main character, raises the sequence-change event so UI ordering
        /// can refresh; an unchanged value raises nothing.
        /// </summary>
        private void __proxySelectSquenceChanged(Util.RPCStreamParser parser, SerializeState state)
        {
            int newSelectSequence;
            RPCStreamParser __stream = parser.Out(out newSelectSequence);

            if (SelectSequence != newSelectSequence)
            {
                SelectSequence = newSelectSequence;

                //玩家自身武器顺序发生变化，广播事件
                var owner = Instigator as NetGame.Player.NetPlayerPawnBase;
                if (owner != null && owner.IsMainChar)
                {
                    EventCenter.Instance.Trigger<OnNetMainCharWeaponSequenceChange>(this);
                }
            }
        }

        /// <summary>
        /// The base consumes its fields first and the sequence int is read after them, so the
        /// stream layout must keep that order.
        /// </summary>
        public override void OnSerializeOwner(RPCStreamParser serializer, SerializeState state)
        {
            base.OnSerializeOwner(serializer, state);
            __proxySelectSquenceChanged(serializer, state);
        }

        /// <summary>
        /// Proxies read the same trailing sequence int as owners, so both receive weapon-order
        /// changes.
        /// </summary>
        public override void OnSerializeProxy(RPCStreamParser serializer, SerializeState state)
        {
            base.OnSerializeProxy(serializer, state);
            __proxySelectSquenceChanged(serializer, state);
        }

        public override void BeginTranserStaticData()
        {
            // Flags static data for transfer with index 1; RespondStaticData is the matching
            // reader on the receiving side.
            MarkStaticDataDirty(1);
        }


        // 客户端收到异常后， 会试着发送请求 处理
        public override void RespondStaticData(UInt32 index, Util.RPCStreamParser parser, bool isOwnerReq)
        {
            // The reads below follow a fixed order: item id, levels, six hole levels, then two
            // clip and two bag counts. Any change must be mirrored in the sender.
            MarkStaticDataDirty();

            // A fresh property object replaces the old one, so nothing from a previous item id
            // survives.
            PropertyStatic = new WeaponPropertyStatic();
            RPCStreamParser __stream = parser.Out(out PropertyStatic.WeaponBaseId.ItemTypeId)
                .Out(out PropertyStatic.WeaponBaseId.ItemLevel)
                .Out(out PropertyStatic.WeaponBaseId.StarLevel)
                .Out(out PropertyStatic.WeaponBaseId.ExtraLevel)
                .Out(out PropertyStatic.WeaponBaseId.HoleLevel.HoleLevel0)
                .Out(out PropertyStatic.WeaponBaseId.HoleLevel.HoleLevel1)
                .Out(out PropertyStatic.WeaponBaseId.HoleLevel.HoleLevel2)
                .Out(out PropertyStatic.WeaponBaseId.HoleLevel.HoleLevel3)
                .Out(out PropertyStatic.WeaponBaseId.HoleLevel.HoleLevel4)
                .Out(out PropertyStatic.WeaponBaseId.HoleLevel.HoleLevel5);

            // Fills the rest of PropertyStatic from the static tables; LoadConfig depends on those
            // values to pick fire classes and flags.
            WeaponPropertyStaticLoader.LoadStaticData(PropertyStatic);
            // LoadConfig gives every mode a full load, so the received ammo counts must be applied
            // after it or they would be overwritten.
            LoadConfig();

            int ammoInClipIndex0;
            int ammoInClipIndex1;
            int ammoInBagIndex0;
            int ammoInBagIndex1;
            // Continues on the stream returned by the last id read, taking clip then bag counts
            // for the normal and first alternate modes.
            __stream.Out(out ammoInClipIndex0).Out(out ammoInClipIndex1).Out(out ammoInBagIndex0)
                .Out(out ammoInBagIndex1);
            SetAmmoInClip((byte)EFireMode.MODE_NORMAL, ammoInClipIndex0);
            SetAmmoInClip((byte)EFireMode.MODE_ALT1, ammoInClipIndex1);
            SetAmmoInBag((byte)EFireMode.MODE_NORMAL, ammoInBagIndex0);
            SetAmmoInBag((byte)EFireMode.MODE_ALT1, ammoInBagIndex1);
        }

        /// <summary>
        /// Sets up the attachments now if the instigator's appearance is ready, otherwise once its
        /// AppearanceReadyEvent fires; the main character also announces the new weapon.
        /// </summary>
        protected override void OnWeaponCreate()
        {
            base.OnWeaponCreate();

            if (Instigator.IsAppearanceReady)
            {
                SetupAppearance();
            }
            else
            {
                // Defers attachment creation until the pawn's model exists, since SetupAppearance
                // searches the instigator's transforms.
                Instigator.AppearanceReadyEvent += SetupAppearance;
            }

            var owner = Instigator as NetPlayerPawnBase;
            if (owner != null && owner.IsMainChar)
            {
                EventCenter.Instance.Trigger<OnNetMainCharWeaponCreate>(this);
            }
        }

        /// <summary>
        /// The timer ticks before WeaponTick, so a bring-up that completes this frame already
        /// reports ReadyToFire when input is handled.
        /// </summary>
        public override void Tick()
        {
            base.Tick();
            WeaponTimer.Tick(Timer.FrameDeltaTime);
            WeaponTick();
        }

        #endregion

        #region API

        /// <summary>
        /// Full means the clip is at max and the bag holds the rest of the total capacity. Example:
        /// max clip 30 and max bag 120 are full at 30 in the clip and 90 in the bag.
        /// </summary>
        public bool IsBulletsFull(int mode)
        {
            return GetAmmoInClip(mode) == GetMaxAmmoInClip(mode)
                   && GetAmmoInBag(mode) == GetMaxAmmoInBag(mode) - GetMaxAmmoInClip(mode);
        }

        /// <summary>
        /// Empties both clip and bag for one mode; no network call is made.
        /// </summary>
        public void ClearAllBullets(int mode)
        {
            SetAmmoInClip(mode, 0);
            SetAmmoInBag(mode, 0);
        }

        /// <summary>
        /// Pours the clip back into the bag, then refills the clip from the combined pool. Example:
        /// clip 5 and bag 12 with max clip 30 become bag 17, then clip 17 and bag 0.
        /// </summary>
        public void MaxOutAmmo(int mode)
        {
            AddAmmoInBag(mode, GetAmmoInClip(mode));
            var maxAmmo = Math.Min(GetAmmoInBag(mode), GetMaxAmmoInClip(mode));
            AddAmmoInBag(mode, -maxAmmo);
            SetAmmoInClip(mode, maxAmmo);
        }

        /// <summary>
        /// Adds a share of total capacity, spilling overflow from the bag into the clip. It returns
        /// 2 when even the clip overflows; otherwise it returns the rounds kept. Example with max
        /// bag 120, max clip 30 and 50%: add 60. From bag 50 and clip 10, the bag hits 90, 20 spill
        /// and the clip reaches 30 exactly, so it returns 60. From clip 20 the clip would reach 40,
        /// so it returns 2.
        /// </summary>
        public int FillBullets(int mode, float percent)
        {
            var isFillTwice = false;
            // Clamping keeps the added amount between zero and the full capacity.
            percent = Mathf.Clamp01(percent);
            var addMount = (int)(GetMaxAmmoInBag(mode) * percent);
            var maxInBag = GetMaxAmmoInBag(mode) - GetMaxAmmoInClip(mode);
            var remainingMount = 0;
            AddAmmoInBag(mode, addMount);
            if (GetAmmoInBag(mode) >= maxInBag)
            {
                remainingMount = GetAmmoInBag(mode) - maxInBag;
                SetAmmoInBag(mode, maxInBag);
                AddAmmoInClip(mode, remainingMount);
                if (GetAmmoInClip(mode) >= GetMaxAmmoInClip(mode))
                {
                    remainingMount = GetAmmoInClip(mode) - GetMaxAmmoInClip(mode);
                    SetAmmoInClip(mode, GetMaxAmmoInClip(mode));
                    if (remainingMount >= 1)
                    {
                        isFillTwice = true;
                    }
                }
                else
                {
                    remainingMount = 0;
                }
            }
            if (isFillTwice)
            {
                return 2;
            }
            return addMount - remainingMount;
        }

        /// <summary>
        /// First person fires from the eye position so shots follow the camera; third person uses
        /// the muzzle position.
        /// </summary>
        public override Vector3 GetFirePosition()
        {
            if (IsFirstPersonView())
                return Instigator.GetEyePosition();
            else
                return GetMuzzleFlashPosition();
        }

        #endregion

        #region Weapon Operate

        /// <summary>
        /// Records the bring-up time and resets every fire mode on each call. The state change,
        /// input setup, effects and timer run only when coming from Hidden or PutDown, so a call
        /// during BringUp or ReadyToFire just resets and refreshes visibility.
        /// </summary>
        public virtual void BringUp()
        {
            BringUpTime = Timer.GetSystemTimeSinceGameStart();

            // 重置 射击逻辑
            for (var i = (byte)EFireMode.MODE_NORMAL; i < (byte)EFireMode.MODE_NUM; i += 1)
            {
                if (FireMode[i] != null)
                {
                    FireMode[i].Reset();
                }
            }
            if (State == WeaponState.Hidden || State == WeaponState.PutDown)
            {
                State = WeaponState.BringUp;
                PlayBringUp();
                var player = Instigator as NetPlayerPawn;
                if (player != null)
                {
                    // 调整输入状态
                    if (player.IsMainChar)
                    {
                        ItemType itemType = ItemTypeUtil.ParseItemType(PropertyStatic.WeaponBaseId.ItemTypeId);
                        // The first sniping rifle type turns off the fire loop and copies its own
                        // automatic setting. Other types keep the fire loop and enable
                        // drag-to-look only for prop items; the sniper branch leaves drag-to-look
                        // as it was.
                        if (itemType == ItemType.EItemType_WMD_SNIPINGRIFLE)
                        {
                            InputManager.Instance.HasFireLoop = false;
                            InputManager.Instance.IsFireAutomatic = this.IsSnipingRifleAutomatic;
                        }
                        else
                        {
                            InputManager.Instance.HasFireLoop = true;
                            if (ItemTypeUtil.IsPropItem(itemType))
                            {
                               InputManager.Instance.HasDragToLook = true;
                            }
                            else
                            {
                                InputManager.Instance.HasDragToLook = false;
                            }
                        }

                        EventCenter.Instance.Trigger<OnNetMainCharBringUpWeapon>(this);
                    }
                }

                for (var i = (byte)EFireMode.MODE_NORMAL; i < (byte)EFireMode.MODE_NUM; i += 1)
                {
                    if (FireMode[i] != null)
                    {
                        FireMode[i].OnBringUp();
                    }
                }

                // After BringupTime the weapon becomes ReadyToFire and fire effects are
                // initialised; until then WeaponTick skips input handling.
                WeaponTimer.Begin(PropertyStatic.BringupTime, () =>
                {
                    State = WeaponState.ReadyToFire;
                    for (var i = (byte)EFireMode.MODE_NORMAL; i < (byte)EFireMode.MODE_NUM; i += 1)
                    {
                        if (FireMode[i] != null)
                        {
                            FireMode[i].OnInitEffects();
                        }
                    }
                });
            }
            RefreshVisibility();
        }

        /// <summary>
        /// Cancels an active reload, then either plays a timed put-down when the weapon was up, or
        /// at once hands control to PendingWeapon. Either way the pending weapon is brought up only
        /// after this weapon is out of the way.
        /// </summary>
        public virtual void PutDown()
        {
            if (IsReloading)
            {
                IsReloading = false;
                if (Instigator != null)
                    Instigator.PlayReload(IsMultiAmmoReload, false);
            }

            // Only BringUp and ReadyToFire can start a put-down, so a second call during PutDown
            // or Hidden goes straight to the hand-off branch.
            if (State == WeaponState.BringUp || State == WeaponState.ReadyToFire)
            {
                State = WeaponState.PutDown;
                PlayPutDown();

                // Lets the instigator know which weapon is in the middle of putting down; the
                // timer callback clears it again.
                if (Instigator != null)
                    Instigator.PutDownWeapon = this;

                for (var i = (byte)EFireMode.MODE_NORMAL; i < (byte)EFireMode.MODE_NUM; i += 1)
                {
                    if (FireMode[i] != null)
                    {
                        FireMode[i].OnPutDown();
                    }
                }
                // After PutDownTime the weapon is Hidden, its effects are destroyed and its
                // visibility refreshed, and then any pending weapon starts its bring-up.
                WeaponTimer.Begin(PropertyStatic.PutDownTime, () =>
                {
                    State = WeaponState.Hidden;
                    for (var i = (byte)EFireMode.MODE_NORMAL; i < (byte)EFireMode.MODE_NUM; i += 1)
                    {
                        if (FireMode[i] != null)
                        {
                            FireMode[i].OnDestroyEffects();
                        }
                    }

                    RefreshVisibility();

                    if (Instigator != null)
                        Instigator.PutDownWeapon = null;
                    if (PendingWeapon != null)
                    {
                        PendingWeapon.BringUp();
                        PendingWeapon = null;
                    }
                });
            }
            else
            {
                if (Instigator != null)
                    Instigator.PutDownWeapon = null;
                if (PendingWeapon != null)
                {
                    PendingWeapon.BringUp();
                    PendingWeapon = null;
                }
            }
        }

        /// <summary>
        /// Refill runs in every state. Firing logic runs only when the weapon is ReadyToFire, is
        /// the instigator's current weapon and attacks are not disabled. The pawn must also have no
        /// Owner, or be the target its Owner observes; that Owner is cast to NetPlayerCmd.
        /// </summary>
        public override void WeaponTick()
        {
            TickRefill();
            if (State != WeaponState.ReadyToFire)
                return;

            if (Instigator != null)
            {
                if (Instigator.Weapon == this)
                {
                    if (!Instigator.IsDisabledAttack)
                    {
                        if (Instigator.Owner == null
                            || ((NetGame.Player.NetPlayerCmd)Instigator.Owner).ObservedTarget == Instigator)
                        {
                            base.WeaponTick();
                            HandleFireInput();
                        }
                    }
                }
            }
        }
        #endregion

        #region TraceStatictData
        /// <summary>
        /// Makes the first-person attachment for the main character, then the third-person
        /// attachments, or, when the weapon has no appearance id, looks for the CASEJECT bone to
        /// use as a muzzle. Visibility is refreshed unless the weapon is still hidden.
        /// </summary>
        protected void SetupAppearance()
        {
            var owner = Instigator as NetGame.Player.NetPlayerPawnBase;
            if (owner != null)
            {
                if (owner.IsMainChar)
                {
                    Create1stAttachment();
                }
            }

            if (PropertyStatic.AppearanceId1 > 0)
            {
                CreateWeaponAppeared();
            }
            else
            {
                //尝试获得骨骼
                Transform[] transforms = Instigator.GetComponentsInChildren<Transform>();
                foreach (Transform t in transforms)
                {
                    // The first transform with this exact name wins; if none matches,
                    // MuzzleFlashBone stays unset and GetMuzzleFlashPosition can fall through to
                    // its error.
                    if (t.name.Equals("CASEJECT"))
                    {
                        MuzzleFlashBone = t;
                        break;
                    }
                }
            }

            if (State != WeaponState.Hidden)
                RefreshVisibility();
        }

        /// <summary>
        /// Returns the handler of the attachment for the current view, or null when that attachment
        /// does not exist.
        /// </summary>
        public AnimEventHandler GetAnimEventHandler()
        {
            if (Instigator != null && Instigator.FirstView)
            {
                if (Attachment1st != null)
                    return Attachment1st.AnimEventHandler;
            }
            else
            {
                if (Attachment3rdRH != null)
                {
                    return Attachment3rdRH.AnimEventHandler;
                }
            }
            return null;
        }
        #endregion

        #region anim

        /// <summary>
        /// Like the other reload and idle helpers below, this plays only on the first-person
        /// attachment and does nothing in third person or without that attachment.
        /// </summary>
        public void PlayIdle()
        {
            if (Attachment1st != null)
            {
                if (IsFirstPersonView())
                {
                    Attachment1st.PlayIdle();
                }
            }
        }

        public void PlayBringUp()
        {
            if (Attachment1st != null)
            {
                if (IsFirstPersonView())
                {
                    Attachment1st.PlayBringUp();
                }
            }
        }

        public void PlayPutDown()
        {
            if (Attachment1st != null)
            {
                if (IsFirstPersonView())
                {
                    Attachment1st.PlayPutDown();
                }
            }
        }

        public void PlayPreReload()
        {
            if (Attachment1st != null)
            {
                if (IsFirstPersonView())
                {
                    Attachment1st.PlayPreReload();
                }
            }
        }

        public virtual void PlayReload()
        {
            if (Attachment1st != null)
            {
                if (IsFirstPersonView())
                {
                    Attachment1st.PlayReload();
                }
            }
        }

        public void PlayPostReload()
        {
            if (Attachment1st != null)
            {
                if (IsFirstPersonView())
                {
                    Attachment1st.PlayPostReload();
                }
            }
        }

        /// <summary>
        /// Falls back to the instigator's own prepare animation when there is no first-person
        /// attachment or the view is third person.
        /// </summary>
        public void PlayPrepare()
        {
            if (Attachment1st != null && IsFirstPersonView())
            {
                Attachment1st.PlayPrepare();
            }
            else
            {
                Instigator.PlayPrepare(IsKeepAnimEndFrame);
            }
        }

        public void PlayFinish()
        {
            if (Attachment1st != null && IsFirstPersonView())
            {
                Attachment1st.PlayFinish();
            }
            else
            {
                Instigator.PlayFinish();
            }
        }

        /// <summary>
        /// The first-person animation is optional, but the instigator animation always plays, so
        /// other views still see the shot.
        /// </summary>
        public override void PlayFire()
        {
            if (Attachment1st != null)
            {
                if (IsFirstPersonView())
                {
                    Attachment1st.PlayFire();
                }
            }
            Instigator.PlayFire();
        }

        public override void PlayFire2()
        {
            if (Attachment1st != null)
            {
                if (IsFirstPersonView())
                {
                    Attachment1st.PlayFire2();
                }
            }
            Instigator.PlayFire2();
        }

        public override void PlayFire3()
        {
            if (Attachment1st != null)
            {
                if (IsFirstPersonView())
                {
                    Attachment1st.PlayFire3();
                }
            }
            Instigator.PlayFire3();
        }

        public override void PlayLoopFire()
        {
            if (Attachment1st != null)
            {
                if (IsFirstPersonView())
                {
                    Attachment1st.PlayLoopFire();
                }
            }
            Instigator.PlayLoopFire();
        }

        /// <summary>
        /// Chains first-person animations when one ends; nothing happens while Hidden or without a
        /// visible first-person attachment. For multi-ammo reloads, a finished pre-reload or reload
        /// plays another reload while IsReloading holds, otherwise post-reload, and post-reload
        /// returns to idle. Other ends continue automatic fire when allowed and ReadyToFire,
        /// otherwise idle.
        /// </summary>
        public override void OnAnimEnd(string anim)
        {
            if (State == WeaponState.Hidden)
                return;
            if (Attachment1st != null)
            {
                if (Attachment1st.IsVisible)
                {
                    if (IsMultiAmmoReload)
                    {
                        if (anim == Attachment1st.ReloadAnim || anim == Attachment1st.PreReloadAnim)
                        {
                            if (IsReloading)
                                PlayReload();
                            else
                                PlayPostReload();
                        }
                        else if (anim == Attachment1st.PostReloadAnim)
                        {
                            PlayIdle();
                        }
                        else
                        {
                            if (FireMode[(byte)EFireMode.MODE_NORMAL] != null
                                && FireMode[(byte)EFireMode.MODE_NORMAL].IsFiring
                                && FireMode[(byte)EFireMode.MODE_NORMAL].IsAutomatic
                                && FireMode[(byte)EFireMode.MODE_NORMAL].IsAutomaticPlayFireLoop
                                && FireMode[(byte)EFireMode.MODE_NORMAL].AllowFire()
                                && State == WeaponState.ReadyToFire)
                            {
                                // A FireCount above 1 switches to the loop animation; for a single
                                // shot, a finished Fire2 repeats Fire2 and anything else plays
                                // Fire.
                                if (FireMode[(byte)EFireMode.MODE_NORMAL].FireCount > 1)
                                    PlayLoopFire();
                                else if (anim == Attachment1st.Fire2Anim)
                                    PlayFire2();
                                else
                                    PlayFire();
                            }
                            else
                            {
                                PlayIdle();
                            }
                        }
                    }
                    else
                    {
                        // Listeners hear about the end before the next animation is chosen.
                        if (_animationEndNotify != null)
                        {
                            _animationEndNotify(anim);
                        }
                        // With IsKeepAnimEndFrame set, no follow-up animation is started, so the
                        // last frame stays on screen.
                        if (IsKeepAnimEndFrame == false)
                        {
                            if (FireMode[(byte)EFireMode.MODE_NORMAL] != null
                                && FireMode[(byte)EFireMode.MODE_NORMAL].FireCount > 1
                                && FireMode[(byte)EFireMode.MODE_NORMAL].AllowFire()
                                && State == WeaponState.ReadyToFire
                                && FireMode[(byte)EFireMode.MODE_NORMAL].IsAutomaticPlayFireLoop
                                && FireMode[(byte)EFireMode.MODE_NORMAL].IsAutomatic)
                            {
                                if (FireMode[(byte)EFireMode.MODE_NORMAL].FireCount > 1)
                                    PlayLoopFire();
                                else if (anim == Attachment1st.Fire2Anim)
                                    PlayFire2();
                                else
                                    PlayFire();
                            }
                            else
                            {
                                PlayIdle();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Order of sources: in first person the attachment's muzzle bone. In third person the
        /// right-hand attachment's muzzle bone, then its body mesh, then the weapon's CASEJECT bone
        /// when there is no right-hand attachment. With none of these it logs an error and returns
        /// the zero vector.
        /// </summary>
        public Vector3 GetMuzzleFlashPosition()
        {
            if (IsFirstPersonView())
            {
                if (Attachment1st != null)
                {
                    if (Attachment1st.MuzzleFlashBone != null)
                    {
                        return Attachment1st.MuzzleFlashBone.position;
                    }
                }
            }
            else
            {
                if (Attachment3rdRH != null)
                {
                    if (Attachment3rdRH.MuzzleFlashBone != null)
                    {
                        return Attachment3rdRH.MuzzleFlashBone.position;
                    }
                    else if (Attachment3rdRH.BodyMesh != null)
                    {
                        return Attachment3rdRH.BodyMesh.transform.position;
                    }
                }
                else if (MuzzleFlashBone != null)
                {
                    //尝试从骨骼获取
                    return MuzzleFlashBone.position;
                }
            }

            Debug.LogError("attachment not built!");
            return Vector3.zero;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Builds the third-person right-hand attachment, whose creation callback marks the weapon
        /// appearance ready, and a left-hand one when a second appearance id exists. Existing
        /// attachments are not rebuilt.
        /// </summary>
        void CreateWeaponAppeared()
        {
            if (Instigator == null)
                return;
            //1、创建第三人称视角的武器附着物
            if (Attachment3rdRH == null)
            {
                var go = new GameObject("Wpa3rd_" + name);
                // Kept across scene loads; Destroy removes these objects explicitly.
                UnityEngine.Object.DontDestroyOnLoad(go);
                Attachment3rdRH = go.AddComponent<WeapAttachment3rd>();
                Attachment3rdRH.Init(this, PropertyStatic, (byte)EquipState.RH, OnCreateWeaponAppeared);

            }
            //2、创建左手武器和右手的炮台
            if (Attachment3rdLH == null && PropertyStatic.AppearanceId2 > 0)
            {
                var go = new GameObject("Wpa3rd_Left_" + name); 
                UnityEngine.Object.DontDestroyOnLoad(go);
                Attachment3rdLH = go.AddComponent<WeapAttachment3rd>();
                Attachment3rdLH.Init(this, PropertyStatic, (byte)EquipState.LH, null);
            }
        }

        /// <summary>
        /// Runs when the right-hand attachment finishes. It notifies the owner, sets
        /// IsWeaponAppReady and fires WeaponAppReadyEvent once, then clears the event so its
        /// handlers cannot run a second time.
        /// </summary>
        void OnCreateWeaponAppeared()
        {
            var owner = Instigator as NetGame.Player.NetPlayerPawnBase;
            if (owner != null)
            {
                owner.OnWeaponReady(this);
            }

            IsWeaponAppReady = true;
            if (WeaponAppReadyEvent != null)
            {
                WeaponAppReadyEvent();
                WeaponAppReadyEvent = null;
            }
        }

        /// <summary>
        /// Builds the first-person attachment once; later calls keep the existing one.
        /// </summary>
        private void Create1stAttachment()
        {
            if (Instigator == null)
                return;

            if (Attachment1st == null)
            {
                var go = new GameObject("Wpa1st_" + name);
                UnityEngine.Object.DontDestroyOnLoad(go);
                Attachment1st = go.AddComponent<WeapAttachment1st>();
                Attachment1st.Init(this, PropertyStatic, (byte)EquipState.RH, null);
            }
        }

        /// <summary>
        /// Sets visibility directly without the state and view checks in RefreshVisibility, so the
        /// next RefreshVisibility call can override it.
        /// </summary>
        public void ShowThirdAttachment(bool isShow)
        {
            if (Attachment3rdRH != null)
                Attachment3rdRH.IsVisible = isShow;
            if (Attachment3rdLH != null)
                Attachment3rdLH.IsVisible = isShow;
        }

        public void ShowFirstAttachment(bool isShow)
        {
            if (Attachment1st != null)
                Attachment1st.IsVisible = isShow;
        }

        /// <summary>
        /// Works out which view should show the weapon; at most one of the two flags can be true.
        /// First person requires a live instigator, a state other than Hidden and this being the
        /// current weapon or no current weapon. Third person requires only a live instigator and a
        /// state other than Hidden. The attachments then take these flags.
        /// </summary>
        public override void RefreshVisibility()
        {
            var isOwnerVis = false;
            var isInstigatorVis = false;

            if (IsFirstPersonView())
            {
                if (Instigator.IsDead() == false && State != WeaponState.Hidden)
                {
                    if (Instigator.Weapon == null || Instigator.Weapon == this)
                    {
                        if (Attachment1st != null)
                            isOwnerVis = true;
                    }
                }
            }
            else if (Instigator.IsDead() == false && State != WeaponState.Hidden)
            {
                if (Attachment3rdRH != null)
                    isInstigatorVis = true;
            }

            if (Attachment1st != null)
            {
                if (Attachment1st.IsVisible != isOwnerVis)
                {
                    Attachment1st.IsVisible = isOwnerVis;
                    // When the first-person model reappears, idle is played unless a bring-up or
                    // reload animation is already running, so those are not cut short.
                    if (Attachment1st.IsVisible)
                    {
                        if (Attachment1st.AnimComponent != null)
                        {
                            if (!Attachment1st.AnimComponent.IsPlaying(Attachment1st.BringUpAnim))
                            {
                                if (!Attachment1st.AnimComponent.IsPlaying(Attachment1st.ReloadAnim))
                                    Attachment1st.PlayIdle();
                            }
                        }
                    }
                }
            }

            if (Attachment3rdRH != null)
            {
                if (isInstigatorVis)
                {
                    if (!IsFirstPersonView())
                    {
                        if (Instigator is NetGame.Player.NetPlayerPawn)
                        {
                            NetGame.Player.NetPlayerPawn owner = Instigator as NetGame.Player.NetPlayerPawn;
                            // A weapon that was switched to from another one is taken off the
                            // instigator's back once it shows in the hand.
                            if (this.PreviousWeapon != null)
                            {
                                if (Instigator.BackWeapon == this)
                                {
                                    Instigator.BackWeapon.PutOnBack(false);
                                    Instigator.BackWeapon = null;
                                }
                            }
                        }
                    }
                }
                Attachment3rdRH.IsVisible = isInstigatorVis;
            }

            if (Attachment3rdLH != null)
            {
                Attachment3rdLH.IsVisible = isInstigatorVis;
            }
        }

        /// <summary>
        /// Only in first person do the fire modes get their put-down notification on death; the
        /// weapon state itself is left as it is.
        /// </summary>
        public override void OnInstigatorDead()
        {
            if (IsFirstPersonView())
            {
                for (var i = (byte)EFireMode.MODE_NORMAL; i < (byte)EFireMode.MODE_NUM; i += 1)
                {
                    if (FireMode[i] != null)
                    {
                        FireMode[i].OnPutDown();
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing while Hidden or without a right-hand attachment, which is cast to the
        /// third-person type that owns the back-mount logic.
        /// </summary>
        public void PutOnBack(bool isBack)
        {
            if (Attachment3rdRH != null && State != WeaponState.Hidden)
            {
                ((WeapAttachment3rd)Attachment3rdRH).PutOnBack(isBack);
            }
        }


        // 武器开火类
        protected virtual float GetAutoFireDelay()
        {
            // Extra time a target must stay aimed at before aim-assisted fire starts; the Terrier
            // types and the saw use their own values.
            var itemType = ItemTypeUtil.ParseItemType((uint)PropertyStatic.WeaponBaseId.ItemTypeId);
            switch (itemType)
            {
                case ItemType.EItemType_WMD_TERRIER:
                case ItemType.EItemType_WMD_TERRIER_2:
                    return FIRST_TRIGGER_EXTRA_TIME_TERRIER;
                case ItemType.EItemType_WMD_SAW:
                    return FIRST_TRIGGER_EXTRA_TIME_SAW;
                default:
                    return FIRST_TRIGGER_EXTRA_TIME;
            }
        }

        /// <summary>
        /// Rebuilds the requested fire state for each mode from scratch; everything stays false
        /// while the UI has focus. The right key fires the normal mode when drag-to-look is on and
        /// fire is not automatic. Without the left key a scripted trigger may fire the current
        /// mode. With it, the current mode fires only through the aim-assist path below.
        /// </summary>
        protected virtual void __tickFiring(bool[] fireStates)
        {
            for (var i = 0; i < fireStates.Length; ++i)
                fireStates[i] = false;

            if (UIManager.FocusInUI())
                return;

            if (InputManager.Instance.GetKey(BindingKeyEnum.BK_RIGHT)
                && InputManager.Instance.HasDragToLook
                && !InputManager.Instance.IsFireAutomatic)
                fireStates[(byte)EFireMode.MODE_NORMAL] = true;

            bool isFire = InputManager.Instance.GetKey(BindingKeyEnum.BK_LEFT);

            if (!isFire)
            {
                // Without a left click, a scripted fire trigger can also fire the current mode.
                fireStates[CurrentMode] |= TriggerManager.Instance.IsLaunchedEvent(TriggerEnum.TriggerEnum_Player_Fire);
            }
            else
            {
                //狙击枪手动射击不检查AI吸附目标
                if (IsEnableAutoFire)
                {
                    if (Instigator != null && Instigator.IsDead() == false)
                    {
                        // The target must have been aimed at for longer than GetAutoFireDelay and
                        // lie within FireRange. Example: aimed 0.5 s ago with a 0.3 s delay, at
                        // distance 20 and a range of 30, gives fire.
                        var target = GetAimingEnemyTarget();
                        if (target != null)
                        {
                            //AIM过了特定时间开始射击
                            if (AimedEnemyTimestamp > 0
                                && Timer.GetSystemTimeSinceGameStart() - AimedEnemyTimestamp > GetAutoFireDelay())
                            {
                                //判断瞄准位置是否在射程内
                                float distance;
                                if (target is NetPawnBase)
                                {
                                    NetPawnBase targetNetPawn = target as NetPawnBase;
                                    // An invincible pawn counts as distance 0, so it is always
                                    // within a positive FireRange.
                                    if (targetNetPawn.IsInvincible)
                                        distance = 0;
                                    else
                                        distance = Instigator.GetDistanceTo(targetNetPawn);
                                }
                                else
                                {
                                    distance = Instigator.GetDistanceTo(target.transform.position);
                                }
                                if (distance < this.FireRange)
                                {
                                    fireStates[CurrentMode] = true;
                                }
                            }
                        }
                    }
                }
			}

            // Applied last, so it turns on the current mode whatever the checks above decided.
            if (IsInputFiring)
                fireStates[CurrentMode] = true;
        }

        // 换弹
        private bool IsReloadInput { get; set; }

        /// <summary>
        /// Latches a reload request until HandleFireInput or IsReloadRequested consumes or clears
        /// it.
        /// </summary>
        public void SetReloadInput()
        {
            IsReloadInput = true;
        }

        public void ClearReloadInput()
        {
            IsReloadInput = false;
        }

        /// <summary>
        /// UI focus drops any pending request, so a reload key pressed while in a menu does
        /// nothing.
        /// </summary>
        protected virtual bool IsReloadRequested()
        {
            if (UIManager.FocusInUI())
                ClearReloadInput();

            return IsReloadInput;
        }

        /// <summary>
        /// Only asks the server; the new ammo counts reach this weapon through the sync RPC
        /// handlers.
        /// </summary>
        public void FullBullets()
        {
            CallServer(PRCFuncProtocol.RPC_AC_WEAPON_FULL_BULLETS);
        }

        /// <summary>
        /// Runs only for the local player, when fire logic may be sent, in ReadyToFire, and when
        /// not reloading, unless the reload is multi-ammo. A reload request, or a normal mode
        /// unable to fire, stops all firing and then reloads from the bag or, if it is empty, drops
        /// or switches the weapon. Otherwise each mode is started or stopped to match the sampled
        /// state. Every exit clears the reload request.
        /// </summary>
        protected void HandleFireInput()
        {
            // A dead instigator cannot carry a reload request over to respawn.
            if (Instigator.IsDead())
            {
                ClearReloadInput();
                return;
            }
            if (IsLocalControlled())
            {
                //和偷袭相关，为了保证开火协议和状态协议的发送顺序
                if (ShouldPerformFireLogic())
                {
                    if (State == WeaponState.ReadyToFire)
                    {
                        if (!IsReloading || IsMultiAmmoReload)
                        {
                            // 1、获取是否需要换弹
                            var isreload = IsReloadRequested();

                            // 2、初始化开火模式
                            var newFireState = new bool[(byte)EFireMode.MODE_NUM];
                            // With a reload requested, every mode stays false, so any mode still
                            // firing is stopped if the reload branch is not taken.
                            if (!isreload)
                                __tickFiring(newFireState);

                            // Fire-on-release modes and modes that use no ammo never trigger the
                            // automatic reload path.
                            if (!FireMode[(byte)EFireMode.MODE_NORMAL].IsFireOnRelease)
                                if (FireMode[(byte)EFireMode.MODE_NORMAL].AmmoPerFire > 0)
                                    if (__allowFire())
                                    {
                                        if (!IsReloading)
                                        {
                                            // Multi-ammo weapons skip this branch while reloading,
                                            // so input during their reload goes straight to the
                                            // start and stop loop below and can begin firing.
                                            if (isreload || !FireMode[(byte)EFireMode.MODE_NORMAL].AllowFire())
                                            {
                                                ClearReloadInput();

                                                for (var i = (byte)EFireMode.MODE_NORMAL;
                                                     i < (byte)EFireMode.MODE_NUM;
                                                     i += 1)
                                                {
                                                    if (FireMode[i] != null)
                                                    {
                                                        if (FireMode[i].IsFiring)
                                                            ClientStopFire(i);
                                                    }
                                                }
                                                // IsReloading is set before the server answers,
                                                // which blocks HandleFireInput for single-ammo
                                                // weapons until a finish RPC clears it.
                                                if (GetAmmoInBag((byte)EFireMode.MODE_NORMAL) > 0)
                                                {
                                                    // 换弹处理
                                                    IsReloading = true;
                                                    CallServer(PRCFuncProtocol.RPC_AC_WEAPON_RELOADING);
                                                }
                                                else
                                                {
                                                    //没有弹药开火,如果是WMD就扔掉，否则切换武器
                                                    if (!FireMode[(byte)EFireMode.MODE_NORMAL].AllowFire())
                                                    {
                                                        if (IsWMD)
                                                        {
                                                            if (Instigator is NetGame.Player.NetPlayerPawn)
                                                            {
                                                                NetGame.Player.NetPlayerPawn owner = Instigator as NetGame.Player.NetPlayerPawn;
                                                                // Only the weapon in hand is dropped, so an empty
                                                                // weapon flagged IsWMD that is not current stays
                                                                // carried.
                                                                if (owner.Weapon == this)
                                                                {
                                                                    owner.DropWeapon(true);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            NetGame.Player.NetPlayerPawn owner = Instigator as NetGame.Player.NetPlayerPawn;
                                                            if (owner != null)
                                                                owner.SwitchWeapon(true);
                                                        }
                                                    }
                                                }
                                                return;
                                            }
                                        }
                                    }

                            // A reload request not taken above is dropped, so it cannot block
                            // fire sampling on the next frames.
                            ClearReloadInput();

                            // Start and stop calls happen only when a mode's current state differs
                            // from the requested one, so holding fire does not resend start each
                            // tick.
                            for (var i = (byte)EFireMode.MODE_NORMAL; i < (byte)EFireMode.MODE_NUM; i += 1)
                            {
                                if (FireMode[i] != null)
                                {
                                    if (FireMode[i].IsFiring && !newFireState[i])
                                        ClientStopFire(i);
                                    else if (!FireMode[i].IsFiring && newFireState[i])
                                        ClientStartFire(i);
                                }
                            }
                            return;
                        }
                    }
                }
            }
            // Reached when not local, when fire logic is held back, when not ReadyToFire, or
            // during a single-ammo reload; the request is dropped in every one of these cases.
            ClearReloadInput();
        }

        /// <summary>
        /// Only the normal mode refills, at PropertyStatic.RefillRate per second, while the server
        /// has started a refill.
        /// </summary>
        private void TickRefill()
        {
            if (!ComboEnergyFlux)
                return;

            var deltaTime = Timer.FrameDeltaTime;
            UpdateBullets((byte)EFireMode.MODE_NORMAL, deltaTime, PropertyStatic.RefillRate,
                          ref MonsterRefillEnergyFlux);
        }

        /// <summary>
        /// Turns elapsed time into whole rounds, capped at the missing amount, then tops the clip
        /// up through MaxOutAmmo. The unused fraction goes back into energyFlux as time. Example at
        /// rate 2 with 0.4 s carried and a 0.3 s frame: 1.4 gives 1 round and 0.2 s carried. If
        /// ammo is already full, the carried time is left as it was.
        /// </summary>
        private void UpdateBullets(byte index, float deltaTime, float refillRate, ref float energyFlux)
        {
            if (FireMode[index] == null || FireMode[index].AmmoPerFire == 0)
                return;

            var maxInBag = GetMaxAmmoInBag(index);
            var curFull = GetAmmoInClip(index) + GetAmmoInBag(index);
            var canAdd = maxInBag - curFull;
            if (canAdd != 0)
            {
                var amount = (energyFlux + deltaTime) * refillRate;
                var intAmount = Mathf.FloorToInt(amount);
                if (intAmount > canAdd)
                {
                    intAmount = canAdd;
                }
                if (intAmount > 0)
                {
                    AddAmmoInBag(index, intAmount);
                    MaxOutAmmo(index);
                }
                energyFlux = (amount - intAmount) / refillRate;
            }
        }
        #endregion

        #region RPC

        //同步子弹
        public void RPC_AC_SyncAmmoInClip(int ammo0, int ammo1)
        {
            // Overrides only the clip counts of the normal and first alternate modes; bag counts
            // are untouched.
            SetAmmoInClip((byte)EFireMode.MODE_NORMAL, ammo0);
            SetAmmoInClip((byte)EFireMode.MODE_ALT1, ammo1);
        }

        //开始换弹
        public void RPC_AC_StartReload()
        {
            // Fire modes are told first so they can stop firing logic before the reload animations
            // begin.
            for (var i = (byte)EFireMode.MODE_NORMAL; i < (byte)EFireMode.MODE_NUM; i += 1)
            {
                if (FireMode[i] != null)
                {
                    FireMode[i].OnReload();
                }
            }

            // 播放换弹动画
            if (IsMultiAmmoReload)
            {
                // Multi-ammo reloads start with pre-reload; OnAnimEnd then chains reload
                // animations while IsReloading is still true.
                PlayPreReload();
            }
            else
            {
                PlayReload();
            }
            // 播放换弹火光
            Instigator.PlayReload(IsMultiAmmoReload, true);
        }

        //换弹结束
        public void RPC_AC_ReloadFinish()
        {
            // For multi-ammo reloads, clearing the flag makes the next reload animation end play
            // post-reload instead of another reload, and the instigator's reload effect is
            // stopped.
            IsReloading = false;
            if (IsMultiAmmoReload)
            {
                if (Instigator != null)
                    Instigator.PlayReload(IsMultiAmmoReload, false);
            }
        }

        public void RPC_AC_ReloadFinishWithAmmonInClip(int ammo0, int ammo1)
        {
            // Clears the reload flag and applies the server's clip counts; no animation is started
            // here.
            IsReloading = false;
            SetAmmoInClip((byte)EFireMode.MODE_NORMAL, ammo0);
            SetAmmoInClip((byte)EFireMode.MODE_ALT1, ammo1);
        }


        public void RPC_AC_ProxyChangeTelescope(byte stateIndex)
        {
            // Copies the proxied telescope state into the change-mode fire class; it applies only
            // when IsSnipingRifle is set and FireMode[0] is of that class.
            if (IsSnipingRifle)
            {
                NetWeapFireChangeMode fireMode = FireMode[0] as NetWeapFireChangeMode;
                if (fireMode != null)
                {
                    fireMode.CurStateIndex = stateIndex;
                }
            }
        }

        //开始补充子弹(暂时只有野怪用)
        public void RPC_AC_StartRefillAmmo(int ammoInClip0, int ammoInBag0)
        {
            // Applies the server's snapshot of the normal mode, then TickRefill adds rounds
            // locally each frame from zero carried time.
            SetAmmoInClip((byte)EFireMode.MODE_NORMAL, ammoInClip0);
            SetAmmoInBag((byte)EFireMode.MODE_NORMAL, ammoInBag0);
            ComboEnergyFlux = true;
            MonsterRefillEnergyFlux = 0;
        }

        //停止补充子弹(暂时只有野怪用)
        public void RPC_AC_StopRefillAmmo(int ammoInClip0, int ammoInBag0)
        {
            // Applies the server's final counts and stops local refill, discarding any carried
            // fraction.
            SetAmmoInClip((byte)EFireMode.MODE_NORMAL, ammoInClip0);
            SetAmmoInBag((byte)EFireMode.MODE_NORMAL, ammoInBag0);
            ComboEnergyFlux = false;
            MonsterRefillEnergyFlux = 0.0f;
        }



        #endregion

        /// <summary>
        /// Only Hidden, BringUp, PutDown and ReadyToFire are assigned in this class; only
        /// ReadyToFire lets WeaponTick run input handling.
        /// </summary>
        public enum WeaponState
        {
            /// <summary>
            /// Initial state, and the state a put-down ends in; attachments are hidden while in it.
            /// </summary>
            Hidden = 0,
            BringUp = 1,
            PutDown = 2,
            ReadyToFire = 3,
            Zoom = 4,
            TacticalSprint = 5,
        }
    }
}
