using CSVData;
using UISystem;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with HuntResultBhvr.
    /// </summary>
    public sealed class HuntResultWindow : BehaviourLocator<HuntResultWindow, UISystem.HuntResultBhvr>
    {
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(HuntResultBhvr.GroupKey.ShowHunt, ShowHunt);
            GetBhvr().RegisterMessage(HuntResultBhvr.GroupKey.hide, CloseWindow);
        }

        /// <summary>
        /// Back to the hunting window, for the next hunt.
        /// </summary>
        private void ShowHunt()
        {
            CloseWindow();
            BehaviourLocator<HuntingWindow, HuntingBhvr>.GetTaskProgressBar().kag();
        }
    }
}
