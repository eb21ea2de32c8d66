namespace Gameplay
{
    /// <summary>
    /// Limits of the character's equipment: the weapon groups (a main and a deputy weapon each)
    /// are the two the equip positions hold, EEquipMainWeapon1/EEquipSubWeapon1 and
    /// EEquipMainWeapon2/EEquipSubWeapon2.
    /// </summary>
    public static class EquipmentConstData
    {
        public const int MAX_EQUIP_GROUP_COUNT = 2;
    }
}
