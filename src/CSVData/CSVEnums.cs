/*
 * ArmorEffectNone equals EAddHp (0), and ArmorEffectMax equals ECount (6), the number of distinct
 * effects listed before it.
 */
namespace CSVData
{
    public enum ArmorEffectType
    {
        EAddHp,
        ArmorEffectNone = EAddHp,
        EArmor,
        ERage,
        EShootSpeed,
        EProtect,
        ENullEffect,
        ECount,
        ArmorEffectMax = ECount
    }

    public enum ECSVType
    {
        NpcStepUnlimitedMode
    }
}
