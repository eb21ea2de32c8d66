namespace NetGame
{
    /// <summary>
    /// Weapon calls to the server, by the ids PRCFuncProtocol gives them.
    /// </summary>
    public enum Net_WeaponFun : ushort
    {
        AC_Throw = PRCFuncProtocol.RPC_CA_Throw,
        AC_RightBulletCS = PRCFuncProtocol.RPC_CA_ChangePosition_Grenade,
        AC_ExplodeCS = PRCFuncProtocol.RPC_CA_ClientExplode
    }
}
