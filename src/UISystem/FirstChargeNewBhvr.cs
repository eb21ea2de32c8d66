/*
 * Holds the first-charge window's reward items, icon sprites, an array of icon name strings, and
 * the receive and close buttons.
 */
using UnityEngine;

namespace UISystem
{
    public class FirstChargeNewBhvr : UIBehavior
    {
        public enum GroupKey
        {
            ClickReceive,
            CloseFirstChargeNewWin
        }

        public FirstChargeWinItem[] Rewards;
        public UISprite[] WinIcons;
        public string[] WinIconStrs;
        public UIButton ClickReceive;
        public UIButton CloseFirstChargeNewWin;
    }
}
