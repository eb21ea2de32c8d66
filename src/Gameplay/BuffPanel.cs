/*
 * Wraps opening and closing the buff panel in a single call that takes a flag.
 */
using UnityEngine;


namespace Gameplay
{
    public sealed class BuffPanel : BehaviourLocator<BuffPanel, UISystem.BuffBhvr>
    {
        private float RedCoveTimeOut;
        private bool IsDelet = false;
        private bool isGong = false;

        /// <summary>Shows (true) or hides the buff panel.</summary>
        public void SetVisible(bool show)
        {
            // True opens the window; false closes it.
            if (show)
            {
                OpenWindow();
            }
            else
            {
                CloseWindow();
            }
        }
    }
}
