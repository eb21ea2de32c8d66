namespace Gameplay
{
    /// <summary>
    /// Window controller paired with CustomerServiceBhvr.
    /// </summary>
    public sealed class CustomerServiceWindow : BehaviourLocator<CustomerServiceWindow, UISystem.CustomerServiceBhvr>
    {
        /// <summary>Answers the close and send buttons.</summary>
        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(UISystem.CustomerServiceBhvr.GroupKey.HideBtn, CloseWindow);
            GetBhvr().RegisterMessage(UISystem.CustomerServiceBhvr.GroupKey.SureBtn, OnSure);
        }

        /// <summary>
        /// Sends the typed lines with the ticked kind of question; with nothing typed nothing is
        /// sent. The lines are cleared once sent.
        /// </summary>
        private void OnSure()
        {
            UISystem.CustomerServiceBhvr bhvr = GetBhvr();
            System.Text.StringBuilder text = new System.Text.StringBuilder();
            foreach (UIInput input in bhvr.SendInputList)
            {
                text.Append(input.value);
            }
            if (text.ToString().Trim().Length == 0)
            {
                return;
            }
            int kind = bhvr.TypeCheckbox.FindIndex(toggle => toggle.value);
            ChatRequester.RequestCustomerService((byte)System.Math.Max(kind, 0), bhvr.QCheckbox != null && bhvr.QCheckbox.value, text.ToString());
            foreach (UIInput input in bhvr.SendInputList)
            {
                input.value = string.Empty;
            }
        }
    }
}
