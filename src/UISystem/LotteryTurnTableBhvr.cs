using Framework.ObjectPool;
using CSCommon.EventSystem;
using UnityEngine;
using CSCommon.CSDefine;
using GameLogic;
using GameResource;

namespace UISystem
{
    public class LotteryTurnTableBhvr : UIBehavior
    {
        /// <summary>
        /// 翻页的按钮
        /// </summary>
        public UIButton[] CoinPageBtns;
        /// <summary>
        /// Paired with CoinPageBtns; the Coin and Money fields mirror each other for the two
        /// turntables.
        /// </summary>
        public UIButton[] MoneyPageBtns;

        public GameObject CoinEquipBtnObj;
        public GameObject MoneyEquipBtnObj;

        /// <summary>
        /// 装备的西瓜框
        /// </summary>
        public UISprite[] CoinFrames;

        /// <summary>
        /// 装备的物品集合
        /// </summary>
        public LotteryTurnTableItem[] CoinItemList;

        /// <summary>
        /// 装备的元宵框
        /// </summary>
        public UISprite[] MoneyFrames;

        /// <summary>
        /// 装备的物品集合
        /// </summary>
        public LotteryTurnTableItem[] MoenyItemList;

        /// <summary>
        /// 装备的转盘Root
        /// </summary>
        public GameObject CoinTurnTableRoot;

        /// <summary>
        /// 魔钻的转盘Root
        /// </summary>
        public GameObject MoneyTurnTableRoot;

        /// <summary>
        /// 装备按钮旁边的红点
        /// </summary>
        public GameObject CoinRedTip;
        public GameObject MoneyRedTip;

        /// <summary>
        /// 大转盘标签旁边的红点
        /// </summary>
        public GameObject CoinTabTip;
        public GameObject MoneyTabTip;
        #region 装备砸蛋界面
        public GameObject CoinBuyFreeObj;
        public GameObject CoinBuyNotFreeObj;

        public UILabel CoinFreeNumber;

        public GameObject CoinColdingObj;
        public GameObject CoinFreeObj;
        public UILabel CoinColdTimeLabel;

        #endregion

        #region 魔钻砸蛋界面
        public GameObject MoneyBuyFreeObj;
        public GameObject MoneyBuyNotFreeObj;

        public GameObject MoneyColdingObj;
        public GameObject MoneyFreeObj;
        public UILabel MoneyColdTimeLabel;

        #endregion

        /// <summary>
        /// 音量开关按钮
        /// </summary>
        public GameObject SoundButton;

        /// <summary>
        /// Values follow declaration order from zero; coin and money buy keys pair one-click and
        /// ten-click actions.
        /// </summary>
        public enum GroupKey
        {
            /// <summary>
            /// 消息Key
            /// </summary>
            Hide,

            /// <summary>
            /// 标签点击的Key
            /// </summary>
            OnTabClicked,

            /// <summary>
            /// 点击装备购买一次的Key
            /// </summary>
            OnClickCoinBuyOneBox,

            /// <summary>
            /// 点击装备购买十次的Key
            /// </summary>
            OnClickCoinBuyTenBox,

            /// <summary>
            /// 点击魔钻购买一次的Key
            /// </summary>
            OnClickMoneyBuyOneBox,

            /// <summary>
            /// 点击魔钻购买十次的Key
            /// </summary>
            OnClickMoneyBuyTenBox

        }

        /// <summary>
        /// 单砸的价格
        /// </summary>
        public UILabel[] CoinOneCost;

        /// <summary>
        /// 10砸的价格
        /// </summary>
        public UILabel CoinTenCost;

        /// <summary>
        /// 魔钻单砸的价格
        /// </summary>
        public UILabel MoneyOneCost;

        /// <summary>
        /// 魔钻10砸的价格
        /// </summary>
        public UILabel MoneyTenCost;
        public UIPlaySound FrameSound;
        public UILabel DiamodDiscount;
    }

}
