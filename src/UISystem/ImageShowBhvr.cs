/*
 * Holds an equip object, a jump object, and info and name labels, with keys Hide = 0, JumpShop and
 * ChangeImage.
 */
using UnityEngine;

namespace UISystem
{
    public class ImageShowBhvr :UIBehavior
    {
        public enum GroupKey
        {
            Hide = 0,
            JumpShop,
            ChangeImage,
        }

        public GameObject EquipObj;
        public GameObject JumpObj;
        public UILabel Info;
        public UILabel Name;
    }
}
