namespace Gameplay
{
    /// <summary>
    /// Holds the equipment sets of the character; the character data hub keeps one.
    /// </summary>
    public sealed class EquipmentData : ObClassBase
    {
    }
}
