namespace CSVData
{
    /// <summary>
    /// Slots of ItemEquipData.AccuracyPropertyBase/Delta. The first six are fixed at 0; the rest
    /// are filled, in this order, from the table's AccuracyProperty columns 0 to 12.
    /// </summary>
    public enum EEquipAccuracy
    {
        Base,
        MoveFire,
        Jump,
        SniperMark,
        ShotgunMark,
        ShotgunPump,
        Move3_0,
        Punch3_0,
        Punch3_5,
        Jump3_0,
        Move3_6,
        Punch3_6,
        Jump3_6,
        Move4_0,
        Punch4_0,
        Jump4_0,
        Move4_6,
        Punch4_6,
        Jump4_6
    }
}
