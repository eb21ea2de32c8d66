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
    }
}
