using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpEntryView window's prefab.
    /// </summary>
    public class PvpEntryBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnClose,
            OnRule,
            OnPlayMode,
            OnTeamMode,
            OnCreateRoom,
            OnQuickMatch,
            OnSearchRoom
        }

        public GameObject CreateRoomPanel;
        public EndlessList PlayModeList;
        public EndlessList MapList;

        /// <summary>The chosen play mode's name.</summary>
        public UILabel PlayModeName;
    }
}
