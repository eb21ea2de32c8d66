/*
 * Opens a prompt showing the text that an airship attack record carries. The prompt's hide button
 * closes it again.
 */
using UnityEngine;

namespace Gameplay
{
    public sealed class AirShipAttackMessagePanel : BehaviourLocator<AirShipAttackMessagePanel, UISystem.AirShipAttackMessageBhvr>
    {
        /// <summary>Opens the prompt with the message an attack record carries.</summary>
        public void mInitMessageString(string message)
        {
            OpenWindow();
            UISystem.UITools.FillLabel(GetBhvr().MessageText, message);
        }

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            // The hide button can only be bound here, once the behaviour exists, because GetBhvr
            // has nothing to return before base.AddBehaviour runs.
            GetBhvr().RegisterMessage(UISystem.AirShipAttackMessageBhvr.GroupKey.HideBtn, CloseWindow);
        }
    }
}
