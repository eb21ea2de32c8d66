namespace Table
{
    /// <summary>
    /// Ids of the levels that the game play treats apart; each must be the OutlandId of that level
    /// in the "outland" table.
    /// </summary>
    public static class EnumOutland
    {
        public const int IceFortress = 1;
        public const int EscortShip = 2;
        public const int TrainBattle = 3;
        public const int Battleship = 4;
        public const int DefenceConvoy = 5;
        public const int TaskOutlandA0 = 6;
        public const int Rotate = 7;
        public const int TaskOutlandB1 = 8;
        public const int TaskOutlandC1 = 9;
        public const int FairyLand = 10;
        public const int Spain = 11;
    }
}
