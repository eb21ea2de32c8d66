using UnityEngine;


namespace Gameplay
{
    /// <summary>
    /// Window controller paired with HeadIconBhvr.
    /// </summary>
    public sealed class HeadIconWindow : BehaviourLocator<HeadIconWindow, UISystem.HeadIconBhvr>
    {
        private bool isShown = false;

        public HeadIconWindow()
        {
            // Repeats the field initializer, so a new window always starts hidden.
            isShown = false;
        }
    }
}
