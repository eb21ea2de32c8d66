/*
 * Declares four byte-exchange contracts in Gameplay, then two ushort-backed enums outside it that
 * number actor kinds and remote-call functions. IByteReader and IChecksumSource share int
 * GetLength(), and IByteWriter and IBufferSink share Write(byte[]) and Reset(). A class
 * implementing both interfaces of a pair therefore satisfies them with one method each, unless it
 * uses explicit interface implementation. PRCFuncProtocol numbers its primary codes 0–48 in listed
 * order and then adds only aliases with explicit values.
 */
namespace Gameplay
{
    public interface IByteReader : ObClassBase
    {
        byte[] GetData();

        int GetLength();
    }

    public interface IByteWriter : ObClassBase
    {
        void Write(byte[] data);

        void Reset();
    }

    public interface IChecksumSource : ObClassBase
    {
        byte[] GetChecksum();

        int GetLength();
    }

    public interface IBufferSink : ObClassBase
    {
        void Write(byte[] data);

        void Reset();
    }
}

/// <summary>
/// NetGamePlay is 0 and NetWeaponDrop is 11. The underlying type is ushort, so any value above
/// 65535 would not compile.
/// </summary>
public enum RPCActorProtocol : ushort
{
    NetGamePlay,
    NetPlayerCmd,
    NetPlayerPawn,
    NetWeapon,
    NetWeaponShotgun,
    NetWeaponThrow,
    NetGrenade,
    NetGamePlayTeamRevive,
    NetWeaponKnife,
    NetWeaponRPG,
    NetRocketRPG,
    NetWeaponDrop
}

public enum PRCFuncProtocol : ushort
{
    /// <summary>
    /// RPC_Invalid is 0, the value of an unset field, and __Default below also names it.
    /// </summary>
    RPC_Invalid,
    RPC_CA_StartFire,
    RPC_CA_StopFire,
    RPC_CA_FireDamage_WeaponBase,
    RPC_CA_FireDamage_Grenade,
    RPC_AC_ProxyStartFire,
    RPC_AC_ProxyStopFire,
    RPC_CA_FullBullets,
    RPC_CA_StartReload,
    RPC_AC_SyncAmmoInClip,
    RPC_AC_StartReload,
    RPC_AC_ReloadFinish,
    RPC_AC_ReloadFinishWithAmmonInClip,
    RPC_CA_ChangeTelescope,
    RPC_AC_ProxyChangeTelescope,
    RPC_AC_StartRefillAmmo,
    RPC_AC_StopRefillAmmo,
    RPC_CA_Throw,
    RPC_CA_SyncPos,
    RPC_CA_SyncRot,
    RPC_CA_Move_Start,
    RPC_CA_Move_Update,
    RPC_CA_Move_Stop,
    RPC_AC_Move_Start,
    RPC_AC_Move_Update,
    RPC_AC_Move_Stop,
    RPC_CA_Move_ChangeState,
    RPC_CA_ChangeWeapon,
    RPC_AC_DisplayDamage,
    RPC_AC_MainCharInjured,
    RPC_AC_PlayerDead,
    RPC_AC_PlayerAlive,
    RPC_AC_PlayerFirstBlood,
    RPC_AC_PlayerRevenge,
    RPC_CA_Respawn,
    RPC_AC_BeginDelayRespawn,
    RPC_AC_BeginInvincilbe,
    RPC_CA_UseProp,
    RPC_AC_UsePropResult,
    RPC_CA_DropWeapon,
    RPC_CA_PickupWeapon,
    RPC_AC_ResetPropBox,
    RPC_CA_ChangePosition_Grenade,
    RPC_CA_ChangePosition_WeaponDrop,
    RPC_AC_Explode,
    RPC_CA_ClientExplode,
    RPC_AC_NotifyRoundResultTeam,
    RPC_CA_Launch,
    /// <summary>
    /// RPC_PROTOCOL_MAX is 48, one above RPC_CA_Launch, and __SummonUnitNotice shares that value. A
    /// new primary code placed before it keeps the listed codes counting in order.
    /// </summary>
    RPC_PROTOCOL_MAX,
    /// <summary>
    /// Every alias below has an explicit initializer, so adding or moving one changes no value. For
    /// example, AC_ProxyStartFire is 5 and Play_AL_UpdatePos is RPC_CA_SyncPos, 18. ToString on an
    /// aliased value may return either name.
    /// </summary>
    AC_ProxyStartFire = RPC_AC_ProxyStartFire,
    AC_ProxyStopFire = RPC_AC_ProxyStopFire,
    AC_SyncAmmoInClip = RPC_AC_SyncAmmoInClip,
    AC_StartReload = RPC_AC_StartReload,
    AC_ReloadFinish = RPC_AC_ReloadFinish,
    AC_ReloadFinishWithAmmonInClip = RPC_AC_ReloadFinishWithAmmonInClip,
    AC_ProxyChangeTelescope = RPC_AC_ProxyChangeTelescope,
    AC_StartRefillAmmo = RPC_AC_StartRefillAmmo,
    AC_StopRefillAmmo = RPC_AC_StopRefillAmmo,
    AC_Move_Start = RPC_AC_Move_Start,
    AC_Move_Update = RPC_AC_Move_Update,
    AC_Move_Stop = RPC_AC_Move_Stop,
    AC_DisplayDamage = RPC_AC_DisplayDamage,
    AC_MainCharInjured = RPC_AC_MainCharInjured,
    AC_PlayerDead = RPC_AC_PlayerDead,
    AC_PlayerAlive = RPC_AC_PlayerAlive,
    AC_PlayerFirstBlood = RPC_AC_PlayerFirstBlood,
    AC_PlayerRevenge = RPC_AC_PlayerRevenge,
    AC_BeginDelayRespawn = RPC_AC_BeginDelayRespawn,
    AC_BeginInvincilbe = RPC_AC_BeginInvincilbe,
    AC_UsePropResult = RPC_AC_UsePropResult,
    AC_ResetPropBox = RPC_AC_ResetPropBox,
    AC_Explode = RPC_AC_Explode,
    AC_NotifyRoundResultTeam = RPC_AC_NotifyRoundResultTeam,
    Play_AL_UpdatePos = RPC_CA_SyncPos,
    Play_AL_UpdateRotY = RPC_CA_SyncRot,
    Play_AL_UpdateMoveState = RPC_CA_Move_ChangeState,
    Play_AL_Move_Start = RPC_CA_Move_Start,
    Play_AL_Move_Update = RPC_CA_Move_Update,
    Play_AL_Move_Stop = RPC_CA_Move_Stop,
    Play_AS_ChangeWeapon = RPC_CA_ChangeWeapon,
    Play_AS_Respawn = RPC_CA_Respawn,
    Play_AS_UseProp = RPC_CA_UseProp,
    Play_AS_DropWeapon = RPC_CA_DropWeapon,
    Play_AS_PickupWeapon = RPC_CA_PickupWeapon,
    ChangeScopeState = RPC_CA_ChangeTelescope,
    /// <summary>
    /// By value, these two are RPC_CA_FullBullets (7) and RPC_CA_StartReload (8).
    /// </summary>
    RPC_AC_WEAPON_FULL_BULLETS = RPC_CA_FullBullets,
    RPC_AC_WEAPON_RELOADING = RPC_CA_StartReload,
    __Default = RPC_Invalid,
    __SummonUnitNotice = RPC_PROTOCOL_MAX
}
