/*
 * Holds the help UIPanel, with keys to close the window or open a customer service window.
 */
using UnityEngine;
namespace UISystem
{
    public class HelpBhvr : UIBehavior
    {
        public enum GroupKey
        {
            CloseWin,
            ShowCustomerServiceWin
        }
        public UIPanel helpPanel;
    }
}
