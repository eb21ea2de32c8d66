/*
 * Reads configured constants from ConstantCSV by enum key and returns the value as an int, float
 * or string. When the id has no row, it falls back to 0, 0.0 or an empty string.
 */
using CSVData;

public class ConfigConstant
{
    /// <summary>
    /// Members are numbered sequentially from 1, and each member's number is the id looked up in
    /// the Constant table. Inserting a member in the middle shifts every later id.
    /// </summary>
    public enum ConstantId
    {
        CK_MaxWeaponProperty_Damage = 1,
        CK_MaxWeaponProperty_RateOfFire,
        CK_MaxWeaponProperty_EffectiveRange,
        CK_MaxWeaponProperty_CritRate,
        CK_MaxWeaponProperty_MagzineCapacity,
        CK_MaxWeaponProperty_ReloadTime,
        CK_MaxWeaponProperty_MovementSpeed,
        CK_MaxWeaponProperty_Accuracy,
        CK_MaxWeaponProperty_Recoil,

        CK_MaxArmorProperty_Hp,
        CK_MaxArmorProperty_Armor,
        CK_MaxArmorProperty_HeadArmor,
        CK_MaxArmorProperty_AntiCrit,
        CK_MaxArmorProperty_Strength,
        CK_MaxArmorProperty_ReloadSpeed,
        CK_MaxArmorProperty_AntiPain,

    }

    /// <summary>
    /// A present but unparsable value gives whatever CastUtil.ParseInt returns, which is
    /// indistinguishable from a missing row if that is 0.
    /// </summary>
    public static int GetValueInt(ConstantId key)
    {
        ConstantCSV.ConstantItem item = ConstantCSV.Instance.GetItem((int)key);
        if(item != null)
        return CastUtil.ParseInt(item.Value);

        return 0;
    }

    public static float GetValueFloat(ConstantId key)
    {
        ConstantCSV.ConstantItem item = ConstantCSV.Instance.GetItem((int)key);

        if (item != null)
            return CastUtil.ParseFloat(item.Value);

        return 0.0f;
    }

    public static string GetValueString(ConstantId key)
    {
        ConstantCSV.ConstantItem item = ConstantCSV.Instance.GetItem((int)key);

        if (item != null)
            return item.Value;

        return string.Empty;
    }
}
