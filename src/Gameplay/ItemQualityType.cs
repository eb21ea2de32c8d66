namespace Gameplay
{
    /// <summary>
    /// Item qualities, as the grade column of the item table numbers them (EquipItem.itemQuality);
    /// white is the lowest.
    /// </summary>
    public enum ItemQualityType : uint
    {
        ItemQualityWhite = 1
    }
}
