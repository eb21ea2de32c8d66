using System.Collections;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for loading, paired with LoadingBhvr.
    /// </summary>
    public sealed class LoadingWindow : BehaviourLocator<LoadingWindow, UISystem.LoadingBhvr>
    {
        private IEnumerator LoadingWaitRoutine()
        {
            // Waits one frame end so the loading screen is drawn before CloseWindow runs.
            yield return new WaitForEndOfFrame();
            CloseWindow();
        }

        public enum LoadingType
        {
            ENormal,
            EArena,
        }

        /// <summary>Closes the loading screen.</summary>
        public void Hide()
        {
            CloseWindow();
        }
    }
}
