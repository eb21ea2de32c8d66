using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// The widgets of the TelescopeView window's prefab.
    /// </summary>
    public class TelescopeBhvr : UIBehavior
    {
        /// <summary>One telescope overlay, found by the weapon's telescope name.</summary>
        [System.Serializable]
        public class TelescopeParam
        {
            public string Name;
            public GameObject RootObj;
        }

        public TelescopeParam[] Telescopes;
        public UISlider ProgressBar;
        public GameObject AutoFireObj;
        public GameObject ManualFireObj;
    }
}
