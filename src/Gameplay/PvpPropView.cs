namespace Gameplay
{
    using UISystem;
    using UnityEngine;
    
    /// <summary>
    /// Prop button flags. hasProp, isUsing and isCoolingDown are kept separately.
    /// </summary>
    public sealed class PvpPropView : BehaviourLocator<PvpPropView, PVPPropBhvr>
    {
        private bool hasProp;
        private bool isUsing;
        private bool isCoolingDown;

        /// <summary>Whether the window's Bhvr is attached.</summary>
        public bool IsInited()
        {
            return WinInit;
        }

        /// <summary>
        /// A prop of the main player changed (itemTypeId, or 0 after the whole box was loaded):
        /// the flags are read again from the main player's prop box.
        /// </summary>
        public void RefreshProp(int itemTypeId)
        {
            hasProp = false;
            isCoolingDown = false;
            NetGame.Player.NetPlayerPawnBase pawn = NetGame.NetShortcut.GetMainChar();
            if (pawn == null)
            {
                return;
            }
            foreach (NetGame.Player.PropBox.PropItem item in pawn.PropBox.Props)
            {
                hasProp |= item.Count > 0;
                isCoolingDown |= item.CurCD > 0f;
            }
        }
    }
}
