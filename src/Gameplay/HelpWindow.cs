/*
 * A help window: its close button hides it, and its other button opens the customer-service
 * window.
 */
using UnityEngine;


namespace Gameplay
{
    public sealed class HelpWindow : BehaviourLocator<HelpWindow, UISystem.HelpBhvr>
    {
        public float scrollOffset = 0;

        /// <summary>Answers the close and customer-service buttons.</summary>
        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(UISystem.HelpBhvr.GroupKey.CloseWin, CloseWindow);
            GetBhvr().RegisterMessage(UISystem.HelpBhvr.GroupKey.ShowCustomerServiceWin, () => BehaviourLocator<CustomerServiceWindow, UISystem.CustomerServiceBhvr>.GetInstance().OpenWindow());
        }
    }
}
