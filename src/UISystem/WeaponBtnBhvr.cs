using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// The widgets of the WeaponBtnWindow window's prefab.
    /// </summary>
    public class WeaponBtnBhvr : UIBehavior
    {
        public GameObject GuideArrowNormal;
    }
}
