/*
 * Holds the daily shop screen's references. These are the weapon shop list, two challenge ticket
 * labels, the reset price and panel, a tab toggle, daily ticket items, the refresh count label,
 * and the NoEndShopObj and PKShopObj object groups.
 */
using UnityEngine;

namespace UISystem
{
    public class DayShopBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnTabClick,
            OnHide,
            OnClickItem,
            OnBuyItem,
            OnBuyDailyItem,
            OnRefreashGoods,
            OnShowConvertWin,
            ShowTip
        }

        public EndlessList WeaponBizShopList;

        public UILabel ChallengeTicket;

        public UILabel ChallengeTicket2;

        public UILabel ResetPrice;

        public GameObject ResetPanel;

        public GameObject TabToggle1;

        public DailyChallengeTicketItem[] DailyItemList;

        public UILabel RefreshCount;

        public GameObject[] NoEndShopObj;

        public GameObject[] PKShopObj;
    }
}
