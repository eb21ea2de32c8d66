/*
 * Holds a grid, an item prefab, a NormalList, a list panel and a HeadBackItem for a head frame
 * window, with HideBtnMsg = 0 as its only key.
 */
using UnityEngine;
using CSVData;

namespace UISystem
{
    public class HeadBackBhvr : UIBehavior
    {
        public enum GroupKey
        {
            HideBtnMsg = 0,
        }

        public UIGrid Grid;
        public GameObject mItemPrefab;
        public NormalList NormalList;
        public GameObject ItemListPanle;
        public HeadBackItem HeadBackItem;
    }
}
