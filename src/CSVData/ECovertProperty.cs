namespace CSVData
{
    /// <summary>
    /// The last slot of each property group of ItemEquipData; the arrays are sized by these. The
    /// recoil arrays are read both by the table's slots (EEquipRecoil) and by the arena weapon loader's
    /// ids (RecoilProperty, the larger set).
    /// </summary>
    public enum ECovertProperty
    {
        ECovertProperty_EVPBase = EPropertyType.EPT_Max - 1,
        ECovertProperty_Error13 = EEquipAccuracy.Jump4_6,
        ECovertProperty_Recoil4 = NetGame.Data.RecoilProperty.B_Crouch_ChangeDirProb
    }
}
