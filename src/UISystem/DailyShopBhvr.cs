using Framework.ObjectPool;
using CSCommon.EventSystem;
using UnityEngine;
using CSCommon.CSDefine;
using GameCore;
using GameLogic;
using GameResource;

namespace UISystem
{
	public class DailyShopBhvr : UIBehavior
	{
		/// <summary>
		/// No explicit values, so inserting a member shifts every later key.
		/// </summary>
		public enum GroupKey : int
		{
			/// <summary>
			/// 各个标签按钮的点击Key
			/// </summary>
			OnTabClick,

			/// <summary>
			/// 隐藏消息的Key
			/// </summary>
			OnHide,

			/// <summary>
			/// 击中武器商店列表项的Key
			/// </summary>
			OnClickItem,

			/// <summary>
			/// 购买武器商店中列表项的Key
			/// </summary>
			OnBuyItem,

			OnBuyDailyItem,

			/// <summary>
			/// 刷新每日商店物品
			/// </summary>
			OnRefreashGoods,

            /// <summary>
            /// 弹出兑换提示
            /// </summary>
		    OnShowConvertWin,

            /// <summary>
            /// 弹出提示窗
            /// </summary>
            ShowTip
		}
		/// <summary>
		/// ToggleObjs and SheetRootObjs are paired by index, one sheet per tab.
		/// </summary>
		public UIToggle[] ToggleObjs;
		public GameObject[] SheetRootObjs;
		public EndlessList WeaponBizShopList;
		public DailyShopRefreshItem[] DailyItemList;
		public UILabel RefreshCount;
		public GameObject ResetPanel;
        //挑战券数量
		public UILabel ChallengeTicket;
		public UILabel ResetPrice;
		public GameObject[] NoEndShopObj;
		public GameObject[] PKShopObj;
	}
}
