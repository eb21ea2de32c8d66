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

        /// <summary>Whether the ammo counter is shown (the weapon in hand uses ammo).</summary>
        public bool IsAmmoShown;

        /// <summary>Shows or hides the ammo counter for the weapon now in hand.</summary>
        public void ShowAmmo(bool show)
        {
            IsAmmoShown = show;
        }
    }
}
