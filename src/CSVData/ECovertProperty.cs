namespace CSVData
{
    /// <summary>
    /// The last slot of each property group of ItemEquipData; the arrays are sized by these.
    /// </summary>
    public enum ECovertProperty
    {
        ECovertProperty_EVPBase = EPropertyType.EPT_Max - 1,
        ECovertProperty_Error13 = EEquipAccuracy.Jump4_6,
        ECovertProperty_Recoil4 = EEquipRecoil.MoveStarting4_6
    }
}
