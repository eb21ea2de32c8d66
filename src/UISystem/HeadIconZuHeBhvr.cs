/*
 * Holds ItemTyIdList, a list of ints, and three GameObject lists for got, not-got and tick marks,
 * with one hide key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UISystem
{
    public class HeadIconZuHeBhvr : UIBehavior
    {
        public enum GroupKey
        {
            HideBtnMsg = 0,
        }

        public List<int> ItemTyIdList;

        /// <summary>
        /// Each state has its own list, and nothing here keeps these lists aligned with
        /// ItemTyIdList.
        /// </summary>
        public List<GameObject> GetHeadIconList;
        public List<GameObject> NoGetHeadIconList;
        public List<GameObject> TickList;
    }
}
