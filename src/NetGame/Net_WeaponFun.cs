namespace NetGame
{
    /// <summary>
    /// Weapon calls to the server, by the ids PRCFuncProtocol gives them.
    /// </summary>
    public enum Net_WeaponFun : ushort
    {
        AC_Throw = (ushort)PRCFuncProtocol.RPC_CA_Throw,
        AC_RightBulletCS = (ushort)PRCFuncProtocol.RPC_CA_ChangePosition_Grenade,
        AC_ExplodeCS = (ushort)PRCFuncProtocol.RPC_CA_ClientExplode
    }
}
