using CSVData;
using System.Collections.Generic;
using UISystem;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for the game hall, paired with GameHallBhvr.
    /// </summary>
    public sealed class GameHallWindow : BehaviourLocator<GameHallWindow, UISystem.GameHallBhvr>
    {
        /// <summary>
        /// Energy spent per run, five unless changed elsewhere.
        /// </summary>
        public int energyCost = 5;
        private EquipItem equipItem = new EquipItem();
        private int energyValue = 0;
        private int maxEnergy = 0;
        private int refreshCount = 0;
        private float refreshInterval;

        /// <summary>Whether the hall offers to quit the game (set by the login flows whose quit leaves the game).</summary>
        public bool enableExitGame;

        /// <summary>Shows the newest chat messages on the hall's chat lines, newest last.</summary>
        public void ShowChatMessages(List<CharacterChatData.Message> messages)
        {
            GameHallBhvr bhvr = GetBhvr();
            if (bhvr == null)
            {
                return;
            }
            int count = bhvr.CommonChats.Length;
            for (int i = 0; i < count; i++)
            {
                int index = messages.Count - count + i;
                GameHallChatInfo chat = bhvr.CommonChats[i];
                if (index < 0)
                {
                    UITools.SetActive(chat.RootObj, false);
                    continue;
                }
                UITools.SetActive(chat.RootObj, true);
                chat.SenderName.text = messages[index].SenderName + ":";
                chat.Text.text = messages[index].Text;
            }
        }

        /// <summary>Shows the new-chat mark when game chat messages came in.</summary>
        public void ShowNewChatTip(int newCount)
        {
            UITools.SetActive(GetBhvr().NewChatTip, newCount > 0);
        }

        /// <summary>Opens the hall and, over it, the mercenary strengthen window.</summary>
        public void OpenMercenaryStrength(int mercenaryId)
        {
            OpenWindow();
            BehaviourLocator<MercenaryStrength, MercenaryStrengthBhvr>.GetInstance().OpenWindow();
        }

        /// <summary>Opens the hall and, over it, the box that buys energy.</summary>
        public void OpenBuyEnergy()
        {
            OpenWindow();
            ClickBuyEnergy();
        }

        /// <summary>Answers each of the hall's buttons.</summary>
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GameHallBhvr hall = GetBhvr();
            hall.RegisterMessage(GameHallBhvr.GroupKey.BagBtnMsg, () => JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_EquipEnhance, 0));
            hall.RegisterMessage(GameHallBhvr.GroupKey.ChangeEquipBtnMsg, () => Open(BehaviourLocator<EquipChangeWindow, EquipChangeBhvr>.GetInstance()));
            hall.RegisterMessage(GameHallBhvr.GroupKey.FriendBtnMsg, () => JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_Friend, 0));
            hall.RegisterMessage(GameHallBhvr.GroupKey.ShowWinBtnMsg, () => Open(BehaviourLocator<Menu, MenuBhvr>.GetInstance()));
            hall.RegisterMessage(GameHallBhvr.GroupKey.PowerRankBtnMsg, ClickPowerRank);
            hall.RegisterMessage(GameHallBhvr.GroupKey.HeadBtnMsg, () => Open(BehaviourLocator<MySelfInfo, MySelfInfoBhvr>.GetInstance()));
            hall.RegisterMessage(GameHallBhvr.GroupKey.OutlandBtnMsg, () => Open(BehaviourLocator<OutlandPortalWindow, OutlandPortalBhvr>.GetInstance()));
            hall.RegisterMessage(GameHallBhvr.GroupKey.OnChatClick, () => Open(BehaviourLocator<ChatPanel, ChatBhvr>.GetInstance()));
            hall.RegisterMessage(GameHallBhvr.GroupKey.ClickMailBtn, () => Open(BehaviourLocator<MailboxWindow, Mailbhvr>.GetInstance()));
            hall.RegisterMessage(GameHallBhvr.GroupKey.ClickBuyEnergy, ClickBuyEnergy);
            hall.RegisterMessage(GameHallBhvr.GroupKey.ClickMoneyChange, () => JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_CoinExchange, 0));
            hall.RegisterMessage(GameHallBhvr.GroupKey.ClickDefrayBtn, () => JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_Charge, 0));
            hall.RegisterMessage(GameHallBhvr.GroupKey.ClickActivateTask, () => Open(BehaviourLocator<ActivateTaskWindow, ActivateTaskBhvr>.GetInstance()));
            hall.RegisterMessage(GameHallBhvr.GroupKey.ClickTaskBtn, () => Open(BehaviourLocator<TaskView, TaskBhvr>.GetInstance()));
            hall.RegisterMessage(GameHallBhvr.GroupKey.ClickShopBtn, () => JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_Shop, 0));
            hall.RegisterMessage(GameHallBhvr.GroupKey.ClickCompeteMap, () => JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_PK, 0));
            hall.RegisterMessage(GameHallBhvr.GroupKey.OnClickSignIn, () => Open(BehaviourLocator<SignInPanel, SignInBhvr>.GetInstance()));
            hall.RegisterMessage(GameHallBhvr.GroupKey.ClickEquipType, () => JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_EquipEnhance, 0));
            hall.RegisterMessage(GameHallBhvr.GroupKey.EquipLevelUp, ClickEquipLevelUp);
            hall.RegisterMessage(GameHallBhvr.GroupKey.OnClickMercenary, () => Open(BehaviourLocator<Mercenary, MercenaryBhvr>.GetInstance()));
            hall.RegisterMessage(GameHallBhvr.GroupKey.OnCheckVipPrivilege, () => Open(BehaviourLocator<VipFeatView, VipFeatBhvr>.GetInstance()));
            hall.RegisterMessage(GameHallBhvr.GroupKey.ClickMainMap, () => JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_MainMap, 0));
            hall.RegisterMessage(GameHallBhvr.GroupKey.ClickEndless, () => JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_EndlessFB, 0));
            hall.RegisterMessage(GameHallBhvr.GroupKey.ClickChallenge, () => JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_BossFB, 0));
            hall.RegisterMessage(GameHallBhvr.GroupKey.ClickPK, () => JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_PvpArena, 0));
            hall.RegisterMessage(GameHallBhvr.GroupKey.ClickCharacterAttribute, () => Open(BehaviourLocator<CharacterAttributesPanel, CharacterAttributesBhvr>.GetInstance()));
            hall.RegisterMessage(GameHallBhvr.GroupKey.ClickActivateShow, () => Open(BehaviourLocator<AdvWindow, AdvBhvr>.GetInstance()));
        }

        /// <summary>Opens a window over the hall, the others but the hall closed, as JumpWindowUtil does.</summary>
        private static void Open(BgmController window)
        {
            UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
            window.OpenWindow();
        }

        /// <summary>Opens the rankings on the power list, the player's own place first.</summary>
        private void ClickPowerRank()
        {
            UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
            PKRankKey rankWindow = BehaviourLocator<PKRankKey, PKRankBhvr>.GetInstance();
            rankWindow.CurrentRank = PKRankKey.RankType.Power;
            rankWindow.CurrentButton = PKRankKey.BtnType.EBtnRankMe;
            rankWindow.SelectRank(rankWindow.CurrentRank, rankWindow.CurrentButton);
        }

        /// <summary>Opens the enhance window on the main weapon.</summary>
        private void ClickEquipLevelUp()
        {
            UIManager.HideAllExcept(new System.Type[] { typeof(GameHallWindow) });
            BehaviourLocator<EquipEnhanceWindow, EquipEnhanceBhvr>.GetInstance().BeginEnhanceWithEquip(GameContext.GetInstance().GetOnEquipItemByPos(EEquipPos.EEP_WEAPON));
        }

        /// <summary>
        /// Asks whether to buy energy; on yes the server takes the money and gives the energy, or
        /// answers with the error (not enough money, the day's limit).
        /// </summary>
        private void ClickBuyEnergy()
        {
            MessageBox.Show(new MessageBox.Event(StaticText.LoadString(StaticText.TextType.ST_EnergyTipContent),
                param => ChatRequester.RequestBuyEnergy(), null, (object)null));
        }

        /// <summary>Shows the character's data, then what waits for the return to the hall.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            Refresh();
            GameHallPostShowManager.Instance.ShowWindow();
        }

        /// <summary>
        /// Fills the open hall from the character's data: name, level, head and frame, money,
        /// energy, attack, defence, VIP and the red tips (friend requests, unread mail, today's
        /// sign-in, a quest to hand in, the main weapon's level-up); the data classes call it when
        /// the server's updates change them, as CharacterChatData calls ShowChatMessages.
        /// </summary>
        public void Refresh()
        {
            GameHallBhvr bhvr = GetBhvr();
            CharacterDataHub hub = GameContext.GetInstance();
            if (bhvr == null || hub == null || !isActive)
            {
                return;
            }
            refreshCount++;
            energyValue = (int)hub.GetCoin(ECoinFamily.E_CoinFamily_Energy);
            UITools.FillLabel(bhvr.RoleName, hub.CharacterName ?? string.Empty);
            UITools.FillLabel(bhvr.RoleLevel, hub.GetLevel());
            UITools.FillSprite(bhvr.HeadIcon, hub.GetHeadShow());
            UITools.FillSprite(bhvr.FrameIcon, hub.GetFrameShow());
            UITools.FillLabel(bhvr.CoinText, hub.GetCoin(ECoinFamily.E_CoinFamily_Coin));
            UITools.FillLabel(bhvr.MoneyText, hub.GetCoin(ECoinFamily.E_CoinFamily_Real));
            UITools.FillLabel(bhvr.EnergyText, energyValue);
            UITools.FillLabel(bhvr.Attack, hub.GetAttack());
            UITools.FillLabel(bhvr.Defense, hub.GetDefense());
            UITools.SetActive(bhvr.VipObj, hub.IsVip);
            CharVip.VipInfo vip = CharVip.Instance.GetVIPInfoByVipLevel(hub.GetVipLevel());
            if (vip != null)
            {
                UITools.FillSprite(bhvr.VipIcon, vip.Icon);
            }
            UITools.SetActive(bhvr.FriendsRequest, hub.FriendApplicantCount > 0);
            bool newMail = GameContext<CharacterMailData>.instance.UnreadCount > 0;
            UITools.SetActive(bhvr.MailDataTip, newMail);
            foreach (GameObject tip in bhvr.NewMailTipIcon)
            {
                UITools.SetActive(tip, newMail);
            }
            UITools.SetActive(bhvr.SignInRedTip, !hub.GetSignIn().IsTodaySigned());
            UITools.SetActive(bhvr.AwardTip, hub.GetQuest().HasQuestFinished());
            EquipItem weapon = hub.GetOnEquipItemByPos(EEquipPos.EEP_WEAPON);
            UITools.SetActive(bhvr.EquipLevelUpTip, weapon != null && weapon.IsEnhanceTip());
        }

        /// <summary>
        /// Shows the liveness tip (a liveness box whose score is reached and not yet taken); the
        /// liveness replies call it.
        /// </summary>
        public void RefreshLivenessTip()
        {
            if (isActive)
            {
                UITools.SetActive(GetBhvr().LivenessTip, GameContext.Quest.IsRewardTip());
            }
        }
    }
}
