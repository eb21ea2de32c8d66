/// <summary>
/// Reply opcodes that no packet class carries. EMPTY marks a request that gets no reply; LOGIN
/// and PING come back as a bare head.
/// </summary>
public enum C2S : ushort
{
    EMPTY = 0,
    LOGIN = 1,
    PING = 2,
}
