/*
 * Keeps a weapon's ammo counters, up to three ClockSource fire modes and its aim state for the
 * pawn that holds it. Fire requests from ClientStartFire or StartShoot go through BeginFire. By
 * default BeginFire asks LocalCheckCanFire whether the other mode is busy and whether the shot
 * interval is over, then starts the mode; StopFire undoes this. Loaded rounds sit in PrimaryAmmo
 * and SecondaryAmmo, carried rounds in DynProperty.CurBulletCount and ReserveAmmo, and
 * ReloadOneAmmo moves them one at a time. GetAimingTarget casts rays from the offsets LoadConfig
 * builds and caches the result until WeaponTick clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;

namespace GameBase
{
public class WeaponBase : Actor, AnimBehaviour
{
    /// <summary>
    /// Size of FireModeList, the wrap point for ChangeToNextMode and the exclusive upper bound that
    /// StartShoot and StopShoot check a mode against.
    /// </summary>
    protected const int FireModeCount = 3;
    /// <summary>
    /// Loaded rounds for mode 0; ClipAmmo reads this value, and ReloadOneAmmo fills it from
    /// DynProperty.CurBulletCount.
    /// </summary>
    protected SecureInt PrimaryAmmo;
    /// <summary>
    /// Loaded rounds for every mode other than 0, since the ammo methods send any non-zero mode
    /// here; ReloadOneAmmo refills it from ReserveAmmo.
    /// </summary>
    protected SecureInt SecondaryAmmo;
    private int m_CurrentMode;
    protected PawnBase OwnerPawn;
    protected ItemWeapon ItemData;
    private bool m_bEnableFire;
    protected bool FlashlightOn;
    protected bool Droppable;
    /// <summary>
    /// Carried rounds for mode 1, drawn on one at a time by ReloadOneAmmo and reported by
    /// GetUnusedAmmo(1).
    /// </summary>
    protected int ReserveAmmo;
    protected bool HideCrossHair;
    private bool m_bIsShowBulletTrail;
    protected GameObject AimGuide;
    protected ETelescopeState TelescopeStateValue = ETelescopeState.None;
    /// <summary>
    /// Target found by GetAimingTarget for the current tick; a non-null value is returned without
    /// tracing again until WeaponTick resets it to null.
    /// </summary>
    protected MonoBehaviour CachedAimTarget;
    /// <summary>
    /// Previous aim result, compared after each trace so AimedTime restarts only when the target
    /// changes.
    /// </summary>
    protected MonoBehaviour LastAimTarget;
    /// <summary>
    /// Time at which the current target was first aimed at, or -100 when there is none.
    /// </summary>
    protected float AimedTime;
    /// <summary>
    /// Indexed by mode number; slots may stay null, so callers that cannot rule that out check the
    /// slot first, as StartShoot and StopShoot do.
    /// </summary>
    protected ClockSource[] FireModeList = new ClockSource[FireModeCount];
    public WeaponDynProperty DynProperty = new WeaponDynProperty();
    /// <summary>
    /// Pawn colliders switched off during a trace so rays pass through them; GetAimingTarget turns
    /// them back on and empties the list after its scan.
    /// </summary>
    List<Collider> mIgnoreRaycastCollider = new List<Collider>();
    /// <summary>
    /// Ray start offsets along the view's right and up axes, tried in order; the list stays empty
    /// until LoadConfig runs, and while empty GetAimingTarget casts no ray and returns null.
    /// </summary>
    List<Vector2> mOffsetTestVector = new List<Vector2>();

    public WeaponBase()
    {
        CurrentMode = 0;
    }

    public int CurrentMode
    {
        get { return m_CurrentMode; }
        set { m_CurrentMode = value; }
    }

    public ItemWeapon ItemWeaponTemplate
    {
        set { ItemData = value; }
    }

    public ItemWeapon ItemWeapon
    {
        get { return ItemData; }
    }
    
    public float AimedTimestamp
    {
        get { return AimedTime; }
    }

    public void ClearAimedTarget()
    {
        CachedAimTarget = null;
        LastAimTarget = null;
        // Uses the same no-target value that GetAimingTarget writes, so a fresh aim starts a new
        // timestamp.
        AimedTime=-100;
    }
    
    public PawnBase Instigator
    {
        get { return OwnerPawn; }
        set { OwnerPawn = value; }
    }

    public ClockSource MainFireMode
    {
        // Slot 0 may be null on weapons that never fill it.
        get { return FireModeList[0]; }
    }

    public ClockSource[] FireMode
    {
        get { return FireModeList; }
    }

    public bool IsDroppable
    {
        get { return Droppable; }
    }

    // 是否可以开火
    public bool IsEnableFire
    {
        get { return m_bEnableFire; }
        set { m_bEnableFire = value; }
    }
    
    public Vector3 DamageTraceStart {
        get;
        set;
    }

    public Vector3 DamageTraceDir {
        get;
        set;
    }

    public bool IsShowBulletTrail {
        get { return m_bIsShowBulletTrail; }
        set { m_bIsShowBulletTrail = value; }
    }

    public bool LastAimingPointValid
    {
        get;
        set;
    }

    public Vector3 LastAimingPoint 
    {
        get;
        set;
    }

    public ETelescopeState TelescopeState
    {
        get {return TelescopeStateValue;}
    }

    public virtual bool IsHideCrossHair {
        get { return HideCrossHair; }
        set { HideCrossHair = value; }
    }

    
    public bool IsMainWeapon {
        get;
        set;
    }

    public bool Flashlight {
        get { return FlashlightOn; }
        set { ; }
    }
    
    /// <summary>
    /// Shows or hides the first-person model; a weapon without one has nothing to show.
    /// </summary>
    public virtual void ShowFirstAttachment(bool isShow)
    {
    }

    public virtual bool IsHUDXXX
    {
        get { return false; }
    }

    /// <summary>
    /// Same as IsHUDXXX: the weapon is busy (reloading) and takes no reload.
    /// </summary>
    public bool IsBusy
    {
        get { return IsHUDXXX; }
    }

    /// <summary>
    /// Speed rate of the owner's current move state (0 while it keeps its plain speed); the
    /// first-person model takes its rush pose from Weapon.SPRINT_POS_FACTOR on.
    /// </summary>
    public float GetRushFactor()
    {
        if (OwnerPawn == null)
        {
            return 0f;
        }
        // The move state, cast to byte, indexes the owner's speed-rate array, so that array needs
        // an entry for every state.
        return OwnerPawn.moveSpeedRate[(byte)OwnerPawn.MoveParam.moveState];
    }

    // 开火距离
    public virtual float FireRange
    {
        get { return ItemWeapon.Range; }
    }

    // 有效开火距离
    public virtual float FireEffectiveRange
    {
        // Example: a Range of 50 gives 48.
        get { return FireRange - 2; }
    }

    // 武器备弹
    public int WeaponAmmo
    {
        // For mode 0 this is the carried stock that ReloadOneAmmo draws from, not the loaded
        // count.
        get { return DynProperty.CurBulletCount; }
    }

    // 弹匣备弹
    public int ClipAmmo
    {
        get { return GetAmmoAmount(0); }
    }

    // 弹匣上限
    public int MaxAmmoInClip
    {
        get { return ItemWeapon.CartridgeCapacity; }
    }

    /// <summary>
    /// Returns a round count, not a flag. Example: capacity 30, ClipAmmo 12, WeaponAmmo 20 gives
    /// Min(18, 8) = 8. It gives 0 while busy, with a full clip, or when ClipAmmo equals WeaponAmmo.
    /// </summary>
    public int CanReload
    {
        get
        {
            if (IsBusy || 
                ClipAmmo == MaxAmmoInClip || 
                ClipAmmo == WeaponAmmo)
                return 0;

            return Mathf.Min(MaxAmmoInClip - ClipAmmo, WeaponAmmo - ClipAmmo);
        }
    }

    public override void Initialize()
    {
        base.Initialize();

        // Unity's Destroy removes these components from the weapon's game object at the end of the
        // frame, once base setup has run.
        Destroy(GetComponent<BoxCollider>());
        Destroy(GetComponent<MeshRenderer>());
        Destroy(GetComponent<MeshFilter>());
    }

    public float GetLoadDuration()
    {
        // Without an instigator there are no reload modifiers, so the item's plain duration
        // applies.
        if (Instigator == null)
            return ItemWeapon.LoadDuration;

        // Example: an AddReloadSpeedFactor of 0.3 scales the duration by 0.7. A factor of 1.5
        // gives -0.5, which is raised to 0.1, so the duration never drops below a tenth of the
        // item's value; a negative factor makes reloads longer.
        float kReloadFactor = 1 - Instigator.UseProperty.AddReloadSpeedFactor;
        if (kReloadFactor < 0.1f)
            kReloadFactor = 0.1f;

        return ItemWeapon.LoadDuration * kReloadFactor;
    }

    public int GetUnusedAmmo(int mode)
    {
        // Mode 0 and mode 1 report their carried stock, and any other mode reports 0.
        if (mode == 0)
            return DynProperty.CurBulletCount;
        else
        if (mode == 1)
            return ReserveAmmo;

        return 0;
    }

    public bool ClientStartFire(int mode)
    {
        // With no game play object nothing fires and the caller gets false; otherwise the normal
        // LocalCheckCanFire checks apply.
        if(GameLevel.GetGamePlay() == null)
            return false;

        return BeginFire(mode, false);
    }

    public void ClientStopFire(int mode)
    {
        StopFire(mode);
    }
    
    public void ConsumeAmmo(int mode, int count)
    {
        // Ammo is left untouched while PawnState reports rage, but only for a Weapon held by a
        // Pawn.
        if (this is Weapon)
        {
            Weapon weapon = this as Weapon;
            if (weapon.Instigator is Pawn)
            {
                Pawn p = weapon.Instigator as Pawn;
                if (PawnState.Instance.IsRageState)
                {
                    return;
                }
            }
        }

        if (mode == 0)
            PrimaryAmmo = PrimaryAmmo - count;
        else
            SecondaryAmmo = SecondaryAmmo - count;
    }

    public int GetAmmoAmount(int mode)
    {
        if (mode == 0)
            return PrimaryAmmo;
        else
            return SecondaryAmmo;
    }

    public void AddAmmo(int count)
    {
        PrimaryAmmo = PrimaryAmmo + count;
    }

    public void SetAmmoAmount(int mode, int count)
    {
        if (mode == 0)
            PrimaryAmmo = count;
        else
            SecondaryAmmo = count;
    }

    public virtual Vector3 GetFirePosition()
    {
        // Expects OwnerPawn to be set; subclasses may override the start point.
        return OwnerPawn.GetEyePosition();
    }

    public bool IsFirstPersonView()
    {
        // A weapon without an owner counts as first person; otherwise the owner needs FirstView on
        // and must be the pawn its PlayerController is viewing.
        if (OwnerPawn == null)
            return true;

        if (OwnerPawn.FirstView == false)
            return false;

        // The cast requires the owner's Owner to be a PlayerController.
        if (((PlayerController)OwnerPawn.Owner).Viewer != OwnerPawn)
            return false;

        return true;
    }

    public void ChangeToNextMode()
    {
        // Example with three slots: mode 2 wraps to 0. If the next slot is null the mode stays put
        // rather than skipping ahead, so with only slots 0 and 2 filled, mode 0 never advances.
        int iMode = (m_CurrentMode + 1)%FireModeCount;
        if (FireMode[iMode] != null)
            m_CurrentMode = iMode;
    }

    public virtual void PlayFire(bool isLoop, int mode)
    {
        if (OwnerPawn != null)
            OwnerPawn.PlayFire(isLoop);
    }

    public virtual void PlayFire2()
    {
        if (OwnerPawn != null)
            OwnerPawn.PlayFire2();
    }

    public virtual void PlayFire3()
    {
        if (OwnerPawn != null)
            OwnerPawn.PlayFire3();
    }

    public virtual void RefreshVisibility()
    {
    }

    public virtual void OnAnimEnd(string anim)
    {
    }

    /// <summary>
    /// The other mode is 1 when mode is 0, and 0 for any other mode. FireModeList[mode] must not be
    /// null.
    /// </summary>
    bool LocalCheckCanFire(int mode)
    {
        int i ;
        if(mode == 0)
            i = 1;
        else
            i = 0;

        // A weapon that puts the same component in both slots does not block itself here.
        if (FireModeList[i] != FireModeList[mode])
        {
            if (FireModeList[i] != null)
            {
                if ((FireModeList[i].IsInDelay() && FireModeList[i].FireKeepDown)
                    || FireModeList[i].IsInFiring())
                {
                    return false;
                }
            }
        }

        // BeginFire stores StartFireTime as now plus FireDelay, so this refuses while a stored
        // start lies further ahead than a fresh start would; StopFire clears it.
        if (!FireModeList[mode].IsShotIntervalOver() ||
            FireModeList[mode].StartFireTime > ClockSource.GetTime() + FireModeList[mode].FireDelay)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// With skipCheck true, LocalCheckCanFire is bypassed. A mode 0 shot from an instigator that
    /// has an Owner also raises the start-fire event with the item's type id.
    /// </summary>
    protected virtual bool BeginFire(int mode, bool skipCheck)
    {
        if (!skipCheck)
        {
            if (!LocalCheckCanFire(mode))
            {
                return false;
            }
        }

        if (mode == 0)
        {
            if (Instigator != null)
            {
                if (Instigator.Owner != null)
                {
                    GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnMainCharStartFire>( this.ItemWeapon.ItemTypeId);
                }
            }
        }

        FireModeList[mode].FireKeepDown = true;
        // Example: at time 10.0 with a FireDelay of 0.2, StartFireTime becomes 10.2.
        FireModeList[mode].StartFireTime = ClockSource.GetTime() + FireModeList[mode].FireDelay;
        FireModeList[mode].StartFire();
        return true;
    }

    /// <summary>
    /// The mode's own StopFire runs only if it has not already stopped, but the key release and the
    /// cleared fire time always happen, so the next BeginFire starts fresh.
    /// </summary>
    public virtual void StopFire(int mode)
    {
        if (!FireModeList[mode].IsFireStopped())
            FireModeList[mode].StopFire();
        FireModeList[mode].FireKeepDown = false;
        FireModeList[mode].ClearFireTime();
    }

    /// <summary>
    /// Moves at most one round per call and does nothing once the carried stock reaches 0; modes
    /// other than 0 and 1 are ignored.
    /// </summary>
    public void ReloadOneAmmo(int mode)
    {
        if (mode == 0)
        {
            if (DynProperty.CurBulletCount > 0)
            {
                PrimaryAmmo    = PrimaryAmmo + 1;
                DynProperty.CurBulletCount = DynProperty.CurBulletCount - 1;
            }
        }
        else
        if (mode == 1)
        {
            if (ReserveAmmo > 0)
            {
                SecondaryAmmo      = SecondaryAmmo + 1;
                ReserveAmmo = ReserveAmmo - 1;
            }
        }
    }

    public static Weapon CreateWeapon(ItemWeapon itemWeapon, PawnBase owner)
    {
        System.Type type = null;
        //{CreateWeaponLogic
        int typeId = itemWeapon.ItemTypeId;
        // Item types not listed in the switch fall through to the plain Weapon class.
        ItemType itemType = ItemTypeUtil.ParseItemType(typeId);
        switch (itemType)
        {
            case ItemType.WeaponShotgun:
                type = typeof(GameWeapon.WeaponShotgun);
                break;
            case ItemType.WeaponThrow:
                type = typeof(LocalGame.Weapon.WeaponThrow);
                break;
            case ItemType.WeaponKnife:
                type = typeof(GameWeapon.WeaponKnife);
                break;
            case ItemType.WeaponMine:
                type = typeof(GameWeapon.WeaponMine);
                break;
            case ItemType.WeaponGadget:
                type = typeof(GameWeapon.WeaponGadget);
                break;
            case ItemType.WeaponRPG:
                type = typeof(LocalGame.Weapon.WeaponRPG);
                break;
            default:
                break;
        }
        if(type==null)
            type = typeof(Weapon);

        Weapon weapon = (Weapon)owner.GameLevel.AddActor(type,owner, owner.Position, owner.Rotation, false, null);
        //}CreateWeaponLogic
        weapon.Instigator         = owner;
        weapon.ItemWeaponTemplate = itemWeapon;

        return weapon;
    }

    public virtual void StartReload()
    {
    }

    public virtual void StartShoot(int mode, float time)
    {
        // Out-of-range modes and empty slots are ignored before BeginFire runs its checks.
        if (mode < 0 || mode >= FireModeCount)
            return;
        if (FireModeList[mode] == null)
            return;

        bool bLocal = true;
       
        bLocal = BeginFire(mode, false);
    }

    public void StopShoot(int mode, float time)
    {
        if (mode < 0 || mode >= FireModeCount)
            return;
        if (FireModeList[mode] == null)
            return;
        
        StopFire(mode);
    }

    public virtual void WeaponTick()
    {
        // Cleared first so the first GetAimingTarget call in each tick traces again.
        CachedAimTarget = null;
        for (int i = 0; i < FireModeCount; i++)
        {
            if (FireModeList[i] == null)
                continue;

            FireModeList[i].FireTrigger();

            // Unity's bool conversion is false for a missing or destroyed owner; the tick then
            // ends before the aim guide is moved.
            if (!OwnerPawn) 
            { 
                return; 
            }
        }

        //show follow
        if (AimGuide != null)
        {
            // Puts the aim guide at the owner's eye with the owner's rotation plus its pitch on
            // the x axis.
            AimGuide.transform.position = OwnerPawn.GetEyePosition();
            AimGuide.transform.eulerAngles = OwnerPawn.transform.eulerAngles;
            AimGuide.transform.eulerAngles = AimGuide.transform.eulerAngles +
                                                new Vector3(OwnerPawn.MoveParam.Pitch, 0, 0);
        }
    }

    /// <summary>
    /// Casts up to 1000 units, repeating from the same origin. Each pawn collider it hits is
    /// switched off and listed so the next cast passes through it. The loop ends on a miss, on the
    /// weapon's own game object, or on the first other collider. That collider resolves to a live
    /// pawn through a HitBoxFlag owner or PawnBase, or else to an AttackalbeObjWithModel in its
    /// parents.
    /// </summary>
    MonoBehaviour RaycastForTarget(Vector3 pos, Vector3 dir, int layerMask)
    {
        RaycastHit hit;

        bool hitPawn = false;
        while (true)
        {
            //raycast
            if (!Physics.Raycast(pos, dir, out hit, 1000, layerMask) ||
                hit.collider.gameObject == gameObject) //hit self pawn
            {
                hitPawn = false;
                break;
            }
            // CharacterController is itself a Collider, so it is checked before the general
            // PawnBase test.
            if (hit.collider is CharacterController) //hit other pawn
            {
                var cc = hit.collider as CharacterController;
                cc.enabled = false;
                mIgnoreRaycastCollider.Add(cc);
            }
            else if (hit.collider.gameObject.GetComponent<PawnBase>() != null)
            {
                hit.collider.enabled = false;
                mIgnoreRaycastCollider.Add(hit.collider);
            }

            else //hit other object
            {
                // LastAimingPoint changes only on this kind of hit; after a miss it keeps its old
                // value and LastAimingPointValid turns false.
                LastAimingPoint = hit.point;
                hitPawn = true;
                break;
            }
        }

        if (!hitPawn)
        {
            LastAimingPointValid = false;
            return null;
        }

        //Hitbox
        HitBoxFlag hitBox = hit.collider.GetComponent<HitBoxFlag>();
        PawnBase p = null;
        if (hitBox != null && hitBox.Owner != null)
        {
            p = hitBox.Owner;
        }else {
            p = hit.collider.GetComponent<PawnBase>();   
        }
        // Dead pawns are not returned and fall through to the attackable-object lookup.
        if (p != null && !p.Dead)
        {
            LastAimingPointValid = true;
            return p;
        }

        //分不清是npc还是机关类型。下面的操作不改变功能语义。
        AttackalbeObjWithModel attackableObjComp = EngineUtil.GetComponentInParent<AttackalbeObjWithModel>(hit.collider.transform);
        if (attackableObjComp != null)
        {
            LastAimingPointValid = true;
            return attackableObjComp;
        }

        AttackalbeObjWithModel ao = EngineUtil.GetComponentInParent<AttackalbeObjWithModel>(hit.collider.transform);
        if (ao != null)
        {
            LastAimingPointValid = true;
            return ao;
        }
        LastAimingPointValid = false;
        return null;

    }
    
    /// <summary>
    /// The owner ignores raycasts only while the view axes and fire position are read. ViewUp is
    /// the cross product of the view direction and the right axis.
    /// </summary>
    public virtual MonoBehaviour GetAimingTarget()
    {

        if (CachedAimTarget != null)
        {
            return CachedAimTarget;
        }

        OwnerPawn.IgnoreRaycast(true);
        Vector3 ViewDirection = Instigator.GetViewDirection(Vector3.zero);
        Vector3 ViewRight = Instigator.transform.right;
        Vector3 ViewUp = Vector3.Cross(ViewDirection, ViewRight);

        var pos = GetFirePosition();
        OwnerPawn.IgnoreRaycast(false);

        int layerMask = ~(1 << LayerDefine.LaserMapIndex | 1 << LayerDefine.CharacterIndex | 1 << LayerDefine.GroundItemIndex | 1 << LayerDefine.AttackableIndex);


        // Team 1 also masks the character and attackable layers, so its rays reach pawns only
        // through other layers; every other team keeps those two layers.
        if (OwnerPawn!=null && OwnerPawn.Team == ECampIndex.ECI_Team1)
        {
            layerMask = ~(1 << LayerDefine.LaserMapIndex | 1 << LayerDefine.CharacterIndex | 1 << LayerDefine.GroundItemIndex | 1 << LayerDefine.AttackableIndex | 1 << LayerDefine.EnemyBackgroundIndex);
        }
        else 
            layerMask = ~(1 << LayerDefine.LaserMapIndex |1<<LayerDefine.GroundItemIndex | 1 << LayerDefine.EnemyBackgroundIndex);

        MonoBehaviour ret = null;
        // The first offset is (0,0), so the centre ray is tried first, and the first non-null
        // target ends the scan.
        foreach (Vector2 offset in mOffsetTestVector)
        {
            Vector3 newPos = pos + ViewRight * offset.x + ViewUp * offset.y;
            ret = RaycastForTarget(newPos, ViewDirection, layerMask);
            if (ret != null)
                break;
        }

        // Colliders switched off by earlier rays stay off for the later offsets and are switched
        // back on only here, once the whole scan is done.
        foreach (var iter in mIgnoreRaycastCollider)
        {
            iter.enabled = true;
        }
        mIgnoreRaycastCollider.Clear();

        CachedAimTarget = ret;
        // AimedTime restarts only when the target changes, so AimedTimestamp reports when the
        // current target was first aimed at.
        if (LastAimTarget != CachedAimTarget)
        {
            if (CachedAimTarget != null)
            {
                AimedTime = TimeSource.GetCurrentTime(true);
            }
            else
            {
                AimedTime = -100;
            }
            LastAimTarget = CachedAimTarget;
        }
        return ret;
    }

    public void SwitchTelescope()
    {
        // Only a BurstFireComponent in slot 0 has a telescope; every other weapon ignores the
        // call.
        if(FireMode[0]==null)
            return;

        if(FireMode[0] is BurstFireComponent)
        {
            BurstFireComponent attackModeRifle = FireMode[0] as BurstFireComponent;
            attackModeRifle.SwitchTelescope();
        }
    }

    public enum ETelescopeState
    {
        None,
        ZOOM,
        /// <summary>
        /// Normal is an alias of None, so both compare equal.
        /// </summary>
        Normal = None,
    }

    public virtual void LoadConfig()
    {   
        // Cleared first so repeated loads do not grow the list.
        mOffsetTestVector.Clear();
        mOffsetTestVector.Add(new Vector2(0,0));
        // Yields seven offsets. (0,0) comes first, then i in -0.07, 0, 0.07 crossed with j in
        // -0.05, 0, because j reaches exactly 0.05 and fails the check.
        for (var i = -0.07f; i < 0.075f; i += 0.07f)
        {
            for (var j = -0.05f; j < 0.05f; j += 0.05f)
            {
                mOffsetTestVector.Add(new Vector2(i,j));
            }
        }
        
    }
}
}
