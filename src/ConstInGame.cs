/// <summary>
/// Star tier bounds of the equipment box list (EquipNewBoxItem), from the lowest tier up.
/// </summary>
public enum ConstInGame
{
    EquipStarLowLimit,
    EquipStarLowTopLimit,
    EquipStarMidLowLimit,
    EquipStarMidLowTopLimit,
    EquipStarMidTopLimit,
    EquipStarHighLowLimit,
    EquipStarHighStarLowLimit,
    EquipStarHighStarTopLimit
}
