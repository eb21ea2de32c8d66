/*
 * Holds a fire button's arrow object, with click, press and release actions.
 */
using UnityEngine;

namespace UISystem {
    public class FireBtnBhvr : UIBehavior {
        public enum GroupKey {
            OnBtnClick,
            OnBtnPress,
            OnBtnRelease
        }
        public GameObject FireArrow;
    }
}
