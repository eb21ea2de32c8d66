using UnityEngine;
using UISystem;
using System.Collections.Generic;
using System.Linq;
namespace Gameplay
{
    /// <summary>
    /// 新式消息弹出框界面帧
    /// </summary>
    public sealed class MessageWindow : BehaviourLocator<MessageWindow,MessageBhvr>
    {
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(MessageBhvr.GroupKey.HideBtn, CloseWindow);
            GetBhvr().RegisterMessage(MessageBhvr.GroupKey.GetAllBtn, OnGetAll);
        }

        public override void OpenWindow()
        {
            base.OpenWindow();
            Refresh();
        }

        /// <summary>
        /// Lists the friends' help and energy messages and, on the second tab, the help coins to
        /// take back, with their counts and red points.
        /// </summary>
        public void Refresh()
        {
            MessageBhvr bhvr = GetBhvr();
            if (!isActive || bhvr == null)
            {
                return;
            }
            CharacterMailData mails = GameContext<CharacterMailData>.instance;
            List<BaseData.MessageHelpOrEnergy> messages = mails.GetMessages(false);
            List<BaseData.MessageHelpOrEnergy> coinBacks = mails.GetMessages(true);
            int energyCount = 0;
            foreach (BaseData.MessageHelpOrEnergy message in messages)
            {
                if (message.HelpType == (int)EMAIL_SUB_TYPE.EMAIL_SUB_TYPE_FRIEND_GIVE_ENERGY)
                {
                    energyCount++;
                }
            }
            // A sender not known yet is asked for; the rows show its name once it has come.
            foreach (BaseData.MessageHelpOrEnergy message in messages.Concat(coinBacks))
            {
                GameContext.GetInstance().GetOtherPlayerInfo(message.Cid, cid => Refresh());
            }
            bhvr.EndlessList.SetData(new List<IEndlessDataProvider>(messages.ToArray()));
            bhvr.CoinBackEndlessList.SetData(new List<IEndlessDataProvider>(coinBacks.ToArray()));
            UITools.FillLabel(bhvr.GetEnergyNum, energyCount);
            UITools.FillLabel(bhvr.GiveEnergyFriendNum, messages.Count);
            UITools.FillLabel(bhvr.HelpBackCoinFriendNum, coinBacks.Count);
            UITools.SetActive(bhvr.EnergyRedPointObj, messages.Count > 0);
            UITools.SetActive(bhvr.HelpRedPointObj, coinBacks.Count > 0);
        }

        /// <summary>
        /// Takes the coins of every message of the tab shown: the help coins back on the second
        /// tab, the friends' help coins on the first.
        /// </summary>
        private void OnGetAll()
        {
            bool coinBack = GetBhvr().ChangeCheckbox[1].value;
            foreach (BaseData.MessageHelpOrEnergy message in GameContext<CharacterMailData>.instance.GetMessages(coinBack))
            {
                if (coinBack)
                {
                    ChatRequester.TakeBackHelpCoins(message.MailId);
                }
                else
                {
                    ChatRequester.AcceptHelpCoins(message.MailId);
                }
            }
        }
    }
}
