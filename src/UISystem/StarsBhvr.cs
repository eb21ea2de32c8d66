using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// The widgets of the StarsPanel window's prefab.
    /// </summary>
    public class StarsBhvr : UIBehavior
    {
        /// <summary>One star slot.</summary>
        [System.Serializable]
        public class StarItem
        {
            public GameObject OwnedStar;
        }

        public StarItem[] StarItems;
    }
}
