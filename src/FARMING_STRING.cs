/// <summary>
/// Named numbers of the equipment level-up panel (EquipEnhanceLvlUpCtrl).
/// </summary>
public static class FARMING_STRING
{
    public const int NUMBER_ZERO = 0;
    public const int NUMBER_ONE = 1;
    /// <summary>
    /// An item may be raised up to the player level times this.
    /// </summary>
    public const int LEVEL_MULTIPLE_SWITCH = 1;
}
