using UISystem;
using UnityEngine;

namespace Gameplay
{
    public sealed class BuyGiftBagPanel : BehaviourLocator<BuyGiftBagPanel, BuyGiftBagBhvr>
    {
        /// <summary>
        /// Holds the gift box data and the shop entry for the gift currently shown.
        /// </summary>
        private ItemPropGift.SignInBoxData data;
        private CSVData.ItemBizTemplate.ItemBizData m_data;
        private uint uiItemData;
        private bool m_blIsInCD;
        private int leastTime;

        /// <summary>
        /// The panel starts in cooldown, so buying is blocked until that state is cleared.
        /// </summary>
        public BuyGiftBagPanel()
        {
            m_blIsInCD = true;
        }

    }
}
