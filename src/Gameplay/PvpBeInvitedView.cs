namespace Gameplay
{
    using UISystem;
    using UnityEngine;
    
    /// <summary>
    /// Invite popup. It stays for showDuration seconds, measured with elapsedTime.
    /// </summary>
    public sealed class PvpBeInvitedView : BehaviourLocator<PvpBeInvitedView, PvpBeInvitedBhvr>
    {
        private bool isShowing;
        private float elapsedTime;
        private float showDuration = ConstantTable.nif(146996);

        /// <summary>Takes the invitation down.</summary>
        public void Close()
        {
            isShowing = false;
            CloseWindow();
        }
    }
}
