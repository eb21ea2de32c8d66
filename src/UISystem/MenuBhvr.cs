/*
 * Holds the menu window's buttons: the user center, which has a separate disabled button, plus
 * public board, help, exchange, setting, return to login and close. It also holds a post-show
 * animation toggle, and its GroupKey has seven keys.
 */
using UnityEngine;
namespace UISystem
{
    public class MenuBhvr : UIBehavior
    {
        /// <summary>
        /// No values are pinned, so ClickUsersCenter is 0 and CloseMenuWin is 6.
        /// </summary>
        public enum GroupKey
        {
            ClickUsersCenter,
            ShowPublicBoardWin,
            ClickHelp,
            ClickExchange,
            ShowSystemBtnMsg,
            ClickReturnLogining,
            CloseMenuWin
        }

        /// <summary>
        /// Both user center buttons are referenced, so either one can be shown.
        /// </summary>
        public UIButton UsersCenterDisable;   // 禁用用户中心按钮          
        public UIButton UsersCenterBtn;       // 用户中心按钮
        public UIButton PublicBoardBtn;       // 公告栏按钮
        public UIButton HelpBtn;              // 帮助按钮
        public UIButton ExchangeBtn;          // 兑换码按钮
        public UIButton SettingBtn;           // 设置按钮
        public UIButton ReturnLogining;       // 去登陆界面按钮
        public UIButton CloseMenuWin;         // 关闭按钮
        public UIToggle OnPostShowAnim;       // 菜单栏动画
    }
}
