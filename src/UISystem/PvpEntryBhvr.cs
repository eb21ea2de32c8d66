using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpEntryView window's prefab.
    /// </summary>
    public class PvpEntryBhvr : UIBehavior
    {
        public GameObject CreateRoomPanel;
        public EndlessList PlayModeList;
        public EndlessList MapList;
    }
}
