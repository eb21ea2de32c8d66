using Framework.ObjectPool;
using CSCommon.EventSystem;
using UnityEngine;
using CSCommon.CSDefine;
using GameLogic;
using GameCore;
using GameResource;

namespace UISystem
{
    public class MainShopBhvr : UIBehavior
    {     
        /// <summary>
        /// 商店界面3个子界面
        /// </summary>
        public GameObject[] SheetRootObjs;

        /// <summary>
        /// One list per sheet, matched by index with SheetRootObjs and ChoosePanleToggle.
        /// </summary>
        public EndlessList[] CenterShopObjs;//中间的ShopRoot

        public UIToggle[] ChoosePanleToggle; //界面的toggle
        public UIToggle[] BizShopToggle; //商品类型的toggle
        public UILabel RefreshCount;//KFC商店，还有几次刷新
        public DailyShopRefreshItem[] dailyItem;//刷新格子

        public UILabel ResetPirce; //刷新价格

        public UISprite coinIcon;//钻石图标
        public UIToggle[] toggleGiftBag;//几种礼包切换的toggle
        public EndlessList gitfBagList;
        /// <summary>
        /// 界面各个行为的Key
        /// </summary>
        public enum GroupKey : int
        {
            /// <summary>
            /// 切换标签按钮的Key
            /// </summary>
            OnTabClicked = 0,
            /// <summary>
            /// 购买一次按钮的Key
            /// </summary>
            OnClickCoinBuyOneBox,
            /// <summary>
            /// 钻石商店购买一次的Key
            /// </summary>
            OnClickMoneyBuyOneBox,
            /// <summary>
            /// 购买十次按钮的Key
            /// </summary>
            OnClickCoinBuyTenBox,
            /// <summary>
            /// 钻石商店购买十次的Key
            /// </summary>
            OnClickMoneyBuyTenBox,
            /// <summary>
            /// 隐藏的消息的Key
            /// </summary>
            OnHide,
            /// <summary>
            /// 点击打开商业区的某个类型的商店
            /// </summary>
            OnClickBizShopTypeBtn,
            /// <summary>
            /// 点击购买商业区中每日商品的key
            /// </summary>
            OnClickBuyDailyBizItem,
            /// <summary>
            /// 点击刷新每日商品的key
            /// </summary>
            OnRefreshItem,

            /// <summary>
            /// 弹出某个道具的详细信息
            /// </summary>
            OnItemDetail,

            /// <summary>
            /// 点击礼包类型的标签事件
            /// </summary>
            OnClikGiftBagTypeBtn,
        }
    }
}
