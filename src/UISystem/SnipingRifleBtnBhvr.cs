using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// The widgets of the SnipingRiflePanel window's prefab.
    /// </summary>
    public class SnipingRifleBtnBhvr : UIBehavior
    {
        public GameObject GuideArrowSnipingRifle;
    }
}
