namespace Gameplay
{
    using GameBase;
    using NetGame.Player;
    using UISystem;
    using UnityEngine;
    
    /// <summary>
    /// View locator for PVPCombatBhvr; OwnerPawn is the pawn this combat display follows.
    /// </summary>
    public sealed class PvpCombatView : BehaviourLocator<PvpCombatView, PVPCombatBhvr>
    {
        public NetPlayerPawnBase OwnerPawn;
    }
}
