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
    }
}
