/// <summary>
/// Arena limits used when the tables give none.
/// </summary>
public static class AppConst
{
    /// <summary>
    /// Daily challenges when the VIP table gives no limit: the default arena day chance.
    /// </summary>
    public const int ArenaMaxDailyChllengeTimes = (int)ConstData.DEFAULT_ARENA_OF_DAY_CHANCE;
    /// <summary>
    /// Seconds after a challenge before the next one.
    /// </summary>
    public const int ArenaChallengeColdDownTime = 0;
}
