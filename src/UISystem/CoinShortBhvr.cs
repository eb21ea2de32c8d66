/*
 * Holds a shortage prompt's content and needed-money labels, with hide and button actions.
 */
using UnityEngine;

namespace UISystem
{
    public class CoinShortBhvr : UIBehavior
    {
        public enum GroupKey
        {
            Hide,
            OnClickBtn
        }

        public UILabel ContentTetx;

        public UILabel NeedMoneyCountText;
    }
}
