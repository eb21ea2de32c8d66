using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// The widgets of the OutlandPortalWindow window's prefab.
    /// </summary>
    public class OutlandPortalBhvr : UIBehavior
    {
        /// <summary>Close, and one button per portal.</summary>
        public enum GroupKey
        {
            HideBtn,
            MainMap,
            NoEnd,
            WeeklyAct,
            Arena,
            Rob,
        }

        /// <summary>One portal of the outland map; OutlandPortalWindow keys its unlock check and click action by it.</summary>
        [System.Serializable]
        public class OutlandItem
        {
            /// <summary>Shown while the portal's mode is locked.</summary>
            public GameObject LockObj;
        }

        public OutlandItem MainMapItem;
        public OutlandItem NoEndItem;
        public OutlandItem WeeklyActItem;
        public OutlandItem ArenaItem;
        public OutlandItem RobItem;
    }
}
