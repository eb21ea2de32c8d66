namespace CSVData
{
    /// <summary>
    /// Slots of ItemEquipData.RecoilPropertyBase/Delta, filled in this order from the table's
    /// RecoilProperty columns 0 to 22.
    /// </summary>
    public enum EEquipRecoil
    {
        Sprint,
        Zoom,
        FreqDown,
        Stand3_0,
        Jump3_0,
        Touch3_0,
        Move3_0,
        MoveStarting3_0,
        Stand3_6,
        Jump3_6,
        Touch3_6,
        Move3_6,
        MoveStarting3_6,
        Stand4_0,
        Jump4_0,
        Touch4_0,
        Move4_0,
        MoveStarting4_0,
        Stand4_6,
        Jump4_6,
        Touch4_6,
        Move4_6,
        MoveStarting4_6
    }
}
