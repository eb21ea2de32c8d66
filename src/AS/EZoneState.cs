namespace AS
{
    /// <summary>
    /// Load state of a zone as the zone list reports it.
    /// </summary>
    public enum EZoneState : byte
    {
        EZONE_STATE_INVALID = 0,
        EZONE_STATE_NORMAL,
        EZONE_STATE_BUSY,
        EZONE_STATE_HEAVY,
        EZONE_STATE_FULL,
    }
}
