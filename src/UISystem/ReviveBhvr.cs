using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// The widgets of the RevivePanel window's prefab.
    /// </summary>
    public class ReviveBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnRevive,
            OnGiveUp,
        }

        /// <summary>The layouts, one per RevivePanel.UIStyle.</summary>
        public GameObject[] StyleObjs;
    }
}
