namespace NetGame.Data
{
    /// <summary>
    /// Indexes of the weapon spread values in ItemEquipData.AccuracyPropertyBase/Delta.
    /// </summary>
    public enum AccuracyProperty
    {
        StandSpreadOffset,
        WalkSpreadOffset,
        JumpSpreadOffset,
        CrouchSpreadOffset,
        StandSpreadFactor,
        WalkSpreadFactor,
        JumpSpreadFactor,
        CrouchSpreadFactor,
        StandSpreadMax,
        WalkSpreadMax,
        JumpSpreadMax,
        CrouchSpreadMax
    }
}
