/*
 * Binds the quit button so that it ends the application.
 */
using UnityEngine;

namespace Gameplay
{    
    public sealed class ConfirmQuitPanel : BehaviourLocator<ConfirmQuitPanel, UISystem.ConfirmQuitBhvr>  
    {
        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(UISystem.ConfirmQuitBhvr.GroupKey.Quit, OnQuit);
        }

        /// <summary>The quit button ends the application.</summary>
        private void OnQuit()
        {
            // Application.Quit ends the player build; in the editor it has no effect.
            Application.Quit();
        }
    }
}
