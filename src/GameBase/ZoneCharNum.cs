namespace GameBase
{
    /// <summary>
    /// Player counts a zone's arrive or leave event can be configured with.
    /// </summary>
    public enum ZoneCharNum
    {
        One = 1,
        Two = 2
    }
}
