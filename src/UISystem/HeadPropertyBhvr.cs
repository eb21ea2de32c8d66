/*
 * Holds the HeadIconProperty label list and one hide key for a head property window.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UISystem
{
    public class HeadPropertyBhvr : UIBehavior
    {
        public enum GroupKey
        {
            HideBtnMsg = 0,
        }
        public List<UILabel> HeadIconProperty;

    }
}
