/*
 * Holds the payment screen's widgets: the current and next VIP icons, the lacking-amount label,
 * the VIP block and month-card day objects, and the post-show toggle. It also holds one ItemInfo
 * entry per purchase button, each with its message, button, count, price, icon and discount
 * widgets.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UISystem
{
    public class DefrayBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnHide,
            OnCheckVipPrivilege,
            OnClickBuyBtn
        }

        public GameObject ItemListPanle;

        public UISprite VipLevelIcon;

        /// <summary>
        /// Starts empty and is filled from the inspector, where [Serializable] on ItemInfo lets
        /// each entry's widgets be saved.
        /// </summary>
        public List<ItemInfo> ItemInfoList = new List<ItemInfo>();

        public UISprite NextVipIcon;

        public UILabel LackedNumber;


        public GameObject NextVipLevelObj;

        public GameObject VipBlockObj;

        public UILabel MonthCardRestDay;
        public GameObject MonthCardDayObj;
        public UIToggle OnPostShowAnim;

        public GameObject VipObj;

        [System.Serializable]
        public class ItemInfo
        {
            public UIButtonMessage BuyBtnMessage;

            public UIButton BuyBtn;

            public UILabel BuyCountText;

            public UILabel NeedMoneyCountText;

            public UISprite Icon;

            public UILabel DiscountText;
        }
    }
}
