namespace NetGame
{
    /// <summary>
    /// Calls to the server shared by every actor, by the ids PRCFuncProtocol gives them.
    /// </summary>
    public enum Net_CommonFun : ushort
    {
        RPC_TakeDamageFromClient = PRCFuncProtocol.RPC_CA_FireDamage_Grenade
    }
}
