/// <summary>
/// Names the protocol code looks up by reflection.
/// </summary>
public static class ProtocolDefine
{
    /// <summary>
    /// A reply class may declare a static bool method of this name; on a timeout it runs first and
    /// returning true stops the reconnect dialog and the disconnect.
    /// </summary>
    public const string TimeOutTipFuncName = "OnTimeOutTip";
}
