/*
 * Declares only a hide key (0) and a prop type key. It holds no widget fields.
 */
using UnityEngine;
using CSVData;


namespace UISystem
{
    public class MinePropBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnHideBtn = 0,
            OnPropTypeBtn,
        }
    }
}
