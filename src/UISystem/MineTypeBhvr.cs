/*
 * Holds name and icon widgets for three mine types, free, coin and money, with hide and type keys.
 */
using UnityEngine;
using CSVData;
namespace UISystem
{
    public class MineTypeBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnHideBtn = 0,
            OnMineTypeBtn,
        }

        /// <summary>
        /// Free has no count label, unlike coin and money.
        /// </summary>
        public UILabel FreeName;
        public UISprite FreeIcon;

        public UILabel CoinName;
        public UISprite CoinIcon;
        public UILabel CoinCoun;

        public UILabel MoneyName;
        public UISprite MoneyIcon;
        public UILabel MoneyCount;
    }
}
