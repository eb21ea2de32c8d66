using UnityEngine;
using UISystem;
    namespace Gameplay
    {
        /// <summary>
        /// 主界面场景帧处理
        /// 设置主界面各种按钮调用处理及界面元素显示控制
        /// </summary>
        public sealed class Menu : BehaviourLocator<Menu, UISystem.MenuBhvr>
        {
            public override void AddBehaviour(UIBehavior bhvr)
            {
                base.AddBehaviour(bhvr);
                GetBhvr().RegisterMessage(MenuBhvr.GroupKey.ClickUsersCenter, OnClickUsersCenter);
                GetBhvr().RegisterMessage(MenuBhvr.GroupKey.ShowPublicBoardWin, OnShowPublicBoardWin);
                GetBhvr().RegisterMessage(MenuBhvr.GroupKey.ClickHelp, OnClickHelp);
                GetBhvr().RegisterMessage(MenuBhvr.GroupKey.ClickExchange, OnClickExchange);
                GetBhvr().RegisterMessage(MenuBhvr.GroupKey.ShowSystemBtnMsg, OnShowSystemBtnMsg);
                GetBhvr().RegisterMessage(MenuBhvr.GroupKey.ClickReturnLogining, OnClickReturnLogining);
                GetBhvr().RegisterMessage(MenuBhvr.GroupKey.CloseMenuWin, CloseWindow);
            }

            /// <summary>
            /// The user centre is the login channel's: its login action answers the event. A guest
            /// has no account there yet, and is asked to bind one.
            /// </summary>
            private void OnClickUsersCenter()
            {
                if (GameContext.GetAccountInfo().LoginMode == AccountInfo._LoginType.GuestRegister)
                {
                    GameFlow.GetInstance().Trigger<LocalGame.Event.OnBindRequest>();
                    return;
                }
                GameFlow.GetInstance().Trigger<LocalGame.Event.OnShowUserCenter>();
            }

            /// <summary>The public board is the announcement window.</summary>
            private void OnShowPublicBoardWin()
            {
                BehaviourLocator<NoticeWindow, GonggaoBhvr>.GetInstance().OpenWindow();
            }

            private void OnClickHelp()
            {
                BehaviourLocator<HelpWindow, HelpBhvr>.GetInstance().OpenWindow();
            }

            /// <summary>The exchange button opens the CDKey panel.</summary>
            private void OnClickExchange()
            {
                BehaviourLocator<CDKeyPanel, CDKeyBhvr>.GetInstance().OpenWindow();
            }

            private void OnShowSystemBtnMsg()
            {
                BehaviourLocator<UISystemView, UISystemBhvr>.GetInstance().OpenWindow();
            }

            /// <summary>
            /// Back to login goes through the login action of the channel, which registered for the
            /// event (a test login quits the game flow at once, a channel login logs out of its SDK first).
            /// </summary>
            private void OnClickReturnLogining()
            {
                GameFlow.GetInstance().Trigger<LocalGame.Event.OnQuitToLogin>();
            }
        }
    }
