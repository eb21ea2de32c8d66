/*
 * Holds a two-list message window. One EndlessList has its panel, energy labels and a red point.
 * The other has its panel, a coin count label and a red point. ChangeCheckbox holds two toggles.
 */
using UnityEngine;
using CSVData;

namespace UISystem
{
    public class MessageBhvr : UIBehavior
    {
        public enum GroupKey
        {
            HideBtn,
            GetAllBtn,
        }

        public EndlessList EndlessList;
        public UIPanel ItemListPanle;
        public UILabel GetEnergyNum;
        public UILabel GiveEnergyFriendNum;
        public GameObject EnergyRedPointObj;

        /// <summary>
        /// ChangeCheckbox defaults to two null slots, and serialized data replaces the array.
        /// </summary>
        public UIToggle[] ChangeCheckbox = new UIToggle[2];

        public EndlessList CoinBackEndlessList;
        public UIPanel CoinBackItemListPanle;
        public UILabel HelpBackCoinFriendNum;
        public GameObject HelpRedPointObj;

        public UIToggle OnPostShowAnim;
    }
}
