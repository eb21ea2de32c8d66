namespace CSVData
{
    /// <summary>
    /// Limits of an equipment's rows in the ItemEquip table: hole 0 is the equipment itself and
    /// holes 1 to MAX_COUNT_OF_EQUIPHOLE its sockets; stars and levels top out at the game's maxima.
    /// </summary>
    public static class CommonEquipData
    {
        public const int minHoleCount = 0;
        public const int maxHoleCount = (int)ConstData.MAX_COUNT_OF_EQUIPHOLE + 1;
        public const int maxStarCount = (int)ClientConstData.Max_Equip_Star;
        public const int maxLevelCount = (int)ConstData.MAX_LEVEL_OF_EQUIP;
    }
}
