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

        /// <summary>Whether the hall is open.</summary>
        public bool IsActive()
        {
            return isActive;
        }

        /// <summary>Shows the newest chat messages on the hall's chat lines, newest last.</summary>
        public void jwn(List<CharacterChatData.Message> messages)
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

        /// <summary>Shows the chat messages again, as jwn does (after a sender's name came in).</summary>
        public void jwo(List<CharacterChatData.Message> messages)
        {
            jwn(messages);
        }

        /// <summary>Shows the new-chat mark when game chat messages came in.</summary>
        public void jwp(int newCount)
        {
            UITools.SetActive(GetBhvr().NewChatTip, newCount > 0);
        }

        /// <summary>Opens the hall and, over it, the mercenary strengthen window.</summary>
        public void jwn(int mercenaryId)
        {
            OpenWindow();
            BehaviourLocator<MercenaryStrength, MercenaryStrengthBhvr>.GetTaskProgressBar().OpenWindow();
        }

        /// <summary>Opens the hall and, over it, the money-to-coin exchange, where energy is bought.</summary>
        public void jxb()
        {
            OpenWindow();
            BehaviourLocator<MoneyChangeCoin, MoneyChangeCoinBhvr>.GetTaskProgressBar().OpenWindow();
        }
    }
}
