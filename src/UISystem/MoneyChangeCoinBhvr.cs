/*
 * Holds a money-to-coin exchange panel: money and cost labels, a convert button, the coin result
 * label, add and subtract buttons, an input field and an animation toggle.
 */
using System.Collections.Generic;
using UnityEngine;

using UISystem;
namespace UISystem
{
    public class MoneyChangeCoinBhvr : UIBehavior
    {
        /// <summary>
        /// Add and subtract each get release, press and click keys. For example, OnReleaseAddBtn is
        /// 2, OnPressAddBtn is 3 and OnAddBtn is 4.
        /// </summary>
        public enum GroupKey
        {
            OnHide,
            OnChangeBtn,
            OnReleaseAddBtn,
            OnPressAddBtn,
            OnAddBtn,
            OnReleaseSubBtn,
            OnPressSubBtn,
            OnSubBtn,
        }
  
        /// <summary>
        /// MoneyText is indexed as noted beside it, so a list shorter than two makes index 1 out of
        /// range.
        /// </summary>
        public List<UILabel> MoneyText;                     // 0: 钞票数，1:消耗晶钻数
        public UIButton ConvertBtn;
        public UILabel MoneyCountText;                       // 钞票兑换多少金币数
        /// <summary>
        /// AddOrSubBtn needs at least two entries for the add and subtract indices.
        /// </summary>
        public List<UIButton> AddOrSubBtn;                            // 0:增加按钮，1:减少按钮
        public UIToggle OnPostShowAnim;
        /// <summary>
        /// UIInput holds text as a string, so a count typed here must be parsed.
        /// </summary>
        public UIInput inputLimit;
    }
}
