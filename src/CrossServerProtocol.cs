/*
 * Two ushort code enums whose ranges never overlap: C2AProtocol uses 1 and 256 to 264, A2CProtocol
 * 512 to 522.
 */
using UnityEngine;

public enum C2AProtocol : ushort
{
    P_CA_Disconn = 1,
    P_CA_ONE = 256,
    P_CA_RPC = 257,
    P_CA_Ping = 258,
    P_CA_Login = 259,
    P_CA_JoinGame = 260,
    P_CA_RequestStaticData = 261,
    P_CA_StaticDataTransferd = 262,
    P_CA_ActorAppReady = 263,
    P_CA_Exit = 264,

    /// <summary>
    /// Takes 265, one past the last code, so it can serve as an exclusive bound.
    /// </summary>
    P_CA_LIMIT
}

public enum A2CProtocol : ushort
{
    P_AC_ONE = 512,
    P_AC_RPC = 513,
    P_AC_Pong = 514,
    P_AC_Welcome = 515,
    P_AC_CreateNetActor = 516,
    P_AC_DeleteNetActor = 517,
    P_AC_ReplicateData = 518,
    P_AC_RespondStaticData = 519,
    P_AC_RespondSettleNotify = 520,
    P_AC_ConfirmExit = 521,
    P_AC_Error = 522,

    /// <summary>
    /// Likewise takes 523, one past P_AC_Error.
    /// </summary>
    P_AC_LIMIT
}
