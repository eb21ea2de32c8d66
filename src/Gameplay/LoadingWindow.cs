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
            // Waits one frame end so the loading screen is drawn before nxs runs.
            yield return new WaitForEndOfFrame();
            nxs();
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

        /// <summary>Whether the loading screen is up.</summary>
        public bool IsShowing()
        {
            return isActive;
        }

        /// <summary>Whether the loading screen is up, as IsShowing gives it.</summary>
        public bool IsOn()
        {
            return IsShowing();
        }

        /// <summary>Whether the loading screen is up, as IsShowing gives it.</summary>
        public bool IsLoading()
        {
            return IsShowing();
        }
    }
}
