/*
 * Holds the same grid, prefab, list and panel fields as HeadBackBhvr, but with a HeadIconItem and
 * five keys.
 */
using UnityEngine;

namespace UISystem
{
    public class HeadIconBhvr : UIBehavior
    {
        /// <summary>
        /// No values are pinned, so ShowHaveHead is 3 and ShowNoHaveHead is 4.
        /// </summary>
        public enum GroupKey
        {
            HideBtnMsg,
            HeadIconZuHeMsg,
            HeadIconPropertyMsg,
            ShowHaveHead,
            ShowNoHaveHead,
        }

        public UIGrid Grid;
        public GameObject mItemPrefab;
        public NormalList NormalList;
        public GameObject ItemListPanle;
        public HeadIconItem HeadIconItem;
    }
}
