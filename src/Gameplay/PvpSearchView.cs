/*
 * Fills the search label with a string-table text each time the window opens.
 */
namespace Gameplay
{
    using UISystem;
    using UnityEngine;
    
    public sealed class PvpSearchView : BehaviourLocator<PvpSearchView, PVPSearchBhvr>
    {
        /// <summary>
        /// Read from the string table once, when the view is built.
        /// </summary>
        private string searchText = StringTable.ays(94037);

        /// <summary>Opens the search with its text.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            UITools.FillLabel(GetBhvr().SearchText, searchText);
        }
    }
}
