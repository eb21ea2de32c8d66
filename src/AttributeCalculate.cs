/// <summary>
/// The weapon attributes that EquipItem.DefaultValue gives a reference weapon for.
/// </summary>
public static class AttributeCalculate
{
    public enum Define
    {
        POWER,
        RATE,
        MRC,
        ACCURATE,
        LUCKY,
        VCP,
        RPM,
        REC,
        ROC
    }
}
