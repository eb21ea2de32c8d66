/*
 * Holds two labels, an optional param array, a MessageInfo and a timer for an important message
 * display. It has no event keys.
 */
using UnityEngine;
using CSVData;

namespace UISystem
{
    public class ImportantShowBhvr : UIBehavior
    {
        /// <summary>
        /// This array defaults to two null slots.
        /// </summary>
        public UILabel[] LabelList = new UILabel[2];

        [UIVariable(IsCanNull = true)]
        public object[] param;
        [UIVariable(IsCanNull = true)]
        public CSVData.MessageInfo mData;
        /// <summary>
        /// mTimer starts at 0f.
        /// </summary>
        public float mTimer = 0f;

    }
}
