using UnityEngine;

/// <summary>
/// Plain data holder for a character's base stats and modifiers. The constructor zeroes every
/// field but MaxHpFactor, the whole multiplier of MaxHp, which starts at 1.
/// </summary>
public class PawnPropertyBase
{
    public uint Cid;
    public int TemplateId;
    public int BodyShapeId;
    public int AppId;
    public int AppFirstArmId;
    public int SoundGroupId;
    public int EffectGroupId;
    public float MaxHp;
    public float BaseSpeed;
    public float AddSpeedFactor;
    public float Armor;
    public float CriticalHitRate;
    public float PropPropertyParam;
    public float AddPropCoolDownFactor;
    public float AddReloadSpeedFactor;
    public float CriticalHitRateFactor;
    public float DamageFactorWeapon;
    public float DamageFactorProp;
    public float CureHpCoef;
    public float DamageFactorWeaponRuntime;
    public float InjuryFactor;
    public float ExpFactor;
    public float CoinFactor;
    public float ScoreFactor;
    public float ArmorFactor;
    public float MaxHpFactor;
    public PawnPropertyBase()
    {
        Initialize();
    }

    /// <summary>
    /// Resets every field to its start value so an instance can be reused. Any field added to this class needs
    /// a line here, or it keeps its old value after a reset.
    /// </summary>
    public void Initialize()
    {
        Cid = 0;
        TemplateId = 0;
        BodyShapeId = 0;
        AppId = 0;
        AppFirstArmId = 0;
        SoundGroupId = 0;
        EffectGroupId = 0;
        MaxHp = 0;
        BaseSpeed = 0;
        AddSpeedFactor = 0;
        Armor = 0;
        CriticalHitRate = 0;
        PropPropertyParam = 0;
        AddPropCoolDownFactor = 0;
        AddReloadSpeedFactor = 0;
        CriticalHitRateFactor = 0;
        DamageFactorWeapon = 0;
        DamageFactorProp = 0;
        CureHpCoef = 0;
        DamageFactorWeaponRuntime = 0;
        InjuryFactor = 0;
        ExpFactor = 0;
        CoinFactor = 0;
        ScoreFactor = 0;
        ArmorFactor = 0;
        MaxHpFactor = 1;
    }


}
