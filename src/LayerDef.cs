/*
 * Layer indices sit in ELayer and their single-bit masks in ELayerMask, each mask being 1 shifted
 * left by an index; the masks are OR-ed into sets that pick which layers a bullet or
 * gadget-placement raycast can hit.
 */
using UnityEngine;

/// <summary>
/// 和 Unity 层名称 一致.
/// </summary>
public class ELayer {
    public const int Default = 0;
    public const int IgnoreRaycast = 2;
    public const int Water = 4;
    public const int FirstPersonWeapon = 8;
    public const int HitBox = 10;
    public const int UI2D = 11; 
    public const int Volume = 12;
    public const int UI3D = 13;
    public const int UIHide = 14;
    public const int PlayerOpaque = 16;
    public const int PlayerTransparent = 17;
    public const int PlayerDead = 18;
    public const int IgnoreRaycastBlockPlayer = 19;
    public const int Grenade = 20;
    public const int InteractiveObject = 21;
    public const int Enemy = 22;
    public const int Buff = 23;
    public const int Ragdoll = 24;
    public const int Vehicle = 25;
}


/// <summary>
/// 和 Unity 层名称 一致.
/// </summary>
public class ELayerMask {
    /// <summary>
    /// Shifting turns an index into one bit: Default 0 gives 1, IgnoreRaycastBlockPlayer 19 gives
    /// 524288.
    /// </summary>
    public const int DefaultOnly = 1 << ELayer.Default;
    public const int BlockPlayer = 1 << ELayer.IgnoreRaycastBlockPlayer;
    public const int Enemy = 1 << ELayer.Enemy;
    /// <summary>
    /// Both player layers are merged, so one mask covers opaque and transparent players: 65536 |
    /// 131072 = 196608.
    /// </summary>
    public const int Player = (1 << ELayer.PlayerOpaque) | ( 1 << ELayer.PlayerTransparent );
    public const int Ragdoll = 1 << ELayer.Ragdoll;
    public const int HitBox = 1 << ELayer.HitBox;

    //子弹检测
    public const int PlayerShootLayers = HitBox | Ragdoll | Enemy | DefaultOnly;
    //怪子弹
    public const int AIShootLayers = Player | HitBox | DefaultOnly;
    //枪械放置检测
    public const int GadgetPlaceCheck = DefaultOnly | Enemy | BlockPlayer | Enemy;
    //战斗子弹检测
    public const int PVPShootLayers = HitBox | DefaultOnly;
}
