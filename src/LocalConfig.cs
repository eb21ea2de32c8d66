/// <summary>
/// Client-side limits checked before a request is sent.
/// </summary>
public static class LocalConfig
{
    /// <summary>Energy gifts to friends allowed per day (the same cap PKRankItem checks).</summary>
    public const int FriendEnergyLimit = 20;
}
