using UnityEngine;

namespace Gameplay
{
    public sealed class PurchaseController : ObClassBase
    {
        private uint Num = 0;
        /// <summary>
        /// Holds the kind of purchase currently in progress.
        /// </summary>
        public EBuyType BuyType; //当前的购买类型
        /// <summary>
        /// Null means no callback is expected when a money purchase finishes.
        /// </summary>
        public BuyMoneyType MoneyType = BuyMoneyType.Null;
        private OnBuyMoneyFinish mOnBuyMoneyFinish; //回调
        private PurchaseController.OnBuyFinish mOnBuyFinish;
        public bool isBuyEnabled;
        
        public enum BuyFinishRet {
            SystemBusy, //系统忙
            CoinNotEnough, //金币不足
            Finish, //完成
        }
        
        public enum BuyMoneyType {
            Null = 0, //默认类型 无回调
            Normal = 1, //付费购买
            BuyMoneyFinishCallback = 2, //购买金币完成后的回掉
            BuyMoney = Normal,
        }
        
        public delegate void OnBuyFinish(BuyFinishRet ret);
        
        public delegate void OnBuyMoneyFinish(bool isSuccess);
        

        public PurchaseController()
        {
            // Buying starts disabled until something enables it.
            isBuyEnabled = false;
        }

        /// <summary>
        /// Keeps the amount to buy and what to call when it is bought, and tells the player the money
        /// lacking (the coin-short prompt, whose button opens the recharge window).
        /// </summary>
        public void BeginBuyMoney(OnBuyMoneyFinish onFinish, BuyMoneyType type, uint amount)
        {
            Num = amount;
            MoneyType = type;
            mOnBuyMoneyFinish = onFinish;
            BehaviourLocator<CoinShortPanel, UISystem.CoinShortBhvr>.GetInstance().Show(ECoinFamily.CashMoney, amount);
        }

        /// <summary>
        /// Pays for a recharge product through the store; the store's answer ends the purchase.
        /// </summary>
        public void BuyProduct(uint productId)
        {
            IAP.IAP.Instance.Purchase(productId, OnPurchaseFinish);
        }

        /// <summary>
        /// The store answered: an unpaid purchase tells the player and whoever waits for the money.
        /// A paid one is credited by the server, which sends the new money.
        /// </summary>
        private void OnPurchaseFinish(uint productId, bool paid)
        {
            if (!paid)
            {
                BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.PurchaseAction_Unavailable));
            }
            OnBuyMoneyFinish onFinish = mOnBuyMoneyFinish;
            mOnBuyMoneyFinish = null;
            MoneyType = BuyMoneyType.Null;
            if (onFinish != null)
            {
                onFinish(paid);
            }
        }
    }
}
