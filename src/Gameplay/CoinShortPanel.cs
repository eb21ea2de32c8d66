using UnityEngine;

namespace Gameplay
{
    public sealed class CoinShortPanel : BehaviourLocator<CoinShortPanel, UISystem.CoinShortBhvr>   
    {
        /// <summary>
        /// The coin type that ran short.
        /// </summary>
        private uint mCoinType;
        /// <summary>
        /// Called when the player buys money to cover the shortfall.
        /// </summary>
        public BuyMoneyToCoin BuyMoneyCallback;

        public delegate void BuyMoneyToCoin();

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(UISystem.CoinShortBhvr.GroupKey.Hide, CloseWindow);
            GetBhvr().RegisterMessage(UISystem.CoinShortBhvr.GroupKey.OnClickBtn, OnClickBtn);
        }

        /// <summary>Opens the prompt on the coin that ran short and the amount lacking.</summary>
        public void Show(ECoinFamily coinType, uint need)
        {
            mCoinType = (uint)coinType;
            OpenWindow();
            UISystem.UITools.FillLabel(GetBhvr().NeedMoneyCountText, need);
        }

        /// <summary>
        /// Covers the shortfall with money: the callback given, or the money-to-coin exchange when
        /// game coins ran short, or the recharge screen.
        /// </summary>
        private void OnClickBtn()
        {
            CloseWindow();
            if (BuyMoneyCallback != null)
            {
                BuyMoneyCallback();
            }
            else if (mCoinType == (uint)ECoinFamily.GameMoney)
            {
                BehaviourLocator<MoneyChangeCoin, UISystem.MoneyChangeCoinBhvr>.GetInstance().OpenWindow();
            }
            else
            {
                BehaviourLocator<DefrayPanel, UISystem.DefrayBhvr>.GetInstance().OpenWindow();
            }
        }
    }
}
