using System.Collections.Generic;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for the friends list, paired with FriendsBhvr.
    /// </summary>
    public sealed class FriendsWindow : BehaviourLocator<FriendsWindow, UISystem.FriendsBhvr>
    {
        public float sortTimer;
        //好友列表
        public List<BaseData.FriendInfo> friendList;
        /// <summary>
        /// Starts at zero, so the first refresh check is not held back by an interval.
        /// </summary>
        public float refreshInterval = 0.0f;
        //好友类型
        public ERFriendType friendType;

        /// <summary>Makes the list sort and refresh again at the next tick.</summary>
        public void UpdateEffect()
        {
            sortTimer = 0f;
        }

        /// <summary>Opens the chat window on a private chat with the player.</summary>
        public void OpenPrivateChatWin(uint cid)
        {
            ChatPanel chat = BehaviourLocator<ChatPanel, UISystem.ChatBhvr>.GetTaskProgressBar();
            chat.OpenWindow();
            chat.GetBhvr().PrivateCidInput.value = cid.ToString();
        }
    }
}
