namespace GameBase
{
    /// <summary>
    /// Values of DropEntry.dropItemType that spawn pickups: Drop spawns the entry's count, Once
    /// spawns the dropper's default count.
    /// </summary>
    public static class DropItemType
    {
        public const string Drop = "Drop";
        public const string Once = "Once";
    }
}
