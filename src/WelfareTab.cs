/// <summary>
/// The VIP welfare tabs; a tab type names the column of the VIP table (CharVip) that holds its
/// daily limit.
/// </summary>
public static class WelfareTab
{
    public enum WelfareTabType
    {
        ArenaChange
    }
}
