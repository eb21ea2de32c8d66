namespace CSVData
{
    /// <summary>
    /// Item classes of the item table's "type" column; class 0 is left to the coin entries.
    /// </summary>
    public enum ClassId
    {
        Weapon = 1,
        Armor,
        Metarial
    }
}
