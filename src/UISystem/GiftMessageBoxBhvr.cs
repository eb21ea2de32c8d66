/*
 * Holds a gift message box with three layouts. The single-item layout has its own icon, count, bag
 * item and price objects. The two-item and many-item layouts have their own roots. Shared icon and
 * count lists, a sound, a star animation and an effect position complete it, with one Hide key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UISystem
{
    public class GiftMessageBoxBhvr : UIBehavior
    {
        public enum GroupKey
        {
            Hide,
        }

        //one
        public GameObject OneItemObj;
        public GameObject BagItemObj;

        public GameObject PriceObj;

        //two
        public GameObject[] TwoItemObj;


        //Many
        public GameObject MoreItemObj;

        /// <summary>
        /// The one-item and big-item views each pair an icon sprite with a count label.
        /// </summary>
        public UISprite OneItemIcon;
        public UILabel OneItemCount;

        public UISprite BigItemIcon;
        public UILabel BigItemCount;

        /// <summary>
        /// These lists of icons and counts are separate, and nothing here ties their lengths
        /// together.
        /// </summary>
        public List<UISprite> ItemIcon;
        public List<UILabel> ItemCount;

        public GameObject Sound;

        /// <summary>
        /// itemCount, in lowercase, is a GameObject array and is distinct from the ItemCount label
        /// list above.
        /// </summary>
        public GameObject[] itemCount;

        public GameObject StarAnim;
        public GameObject pos;
    }
}
