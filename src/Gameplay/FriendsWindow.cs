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

        /// <summary>Seconds between two sorts of the shown list, so gifts and replies show.</summary>
        private const float SortSeconds = 1f;
        /// <summary>Seconds between two asks for the friend lists while the window is open.</summary>
        private const float RefreshSeconds = 10f;

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(UISystem.FriendsBhvr.GroupKey.Hide, CloseWindow);
            GetBhvr().RegisterMessage(UISystem.FriendsBhvr.GroupKey.OnClickBtnChange, OnClickBtnChange);
            GetBhvr().RegisterMessage(UISystem.FriendsBhvr.GroupKey.OnClickChangeFBrnBtnMes, OnClickChangeFBrnBtnMes);
            GetBhvr().RegisterMessage(UISystem.FriendsBhvr.GroupKey.OnClickSearchBtn, OnClickSearchBtn);
            GetBhvr().RegisterMessage(UISystem.FriendsBhvr.GroupKey.OnClickMessage, OnClickMessage);
            GetBhvr().RegisterMessage(UISystem.FriendsBhvr.GroupKey.OnClickClearOfReceive, OnClickClearOfReceive);
            GetBhvr().RegisterMessage(UISystem.FriendsBhvr.GroupKey.OnClickClearOfSent, OnClickClearOfSent);
        }

        /// <summary>Opens on the tab last shown and asks for the lists at the first tick.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            refreshInterval = 0f;
            UpdateEffect();
        }

        /// <summary>
        /// While open, asks for the lists every RefreshSeconds and shows the current tab every
        /// SortSeconds.
        /// </summary>
        public override void Tick()
        {
            base.Tick();
            if (!isActive || GetBhvr() == null)
            {
                return;
            }
            refreshInterval -= Time.deltaTime;
            if (refreshInterval <= 0f)
            {
                refreshInterval = RefreshSeconds;
                FriendData.RequestLists();
            }
            sortTimer -= Time.deltaTime;
            if (sortTimer <= 0f)
            {
                sortTimer = SortSeconds;
                ShowList();
            }
        }

        /// <summary>
        /// Shows the list of the current tab, friends with energy to take first, and the counts.
        /// </summary>
        public void ShowList()
        {
            FriendData data = GameContext<FriendData>.instance;
            if (data == null)
            {
                return;
            }
            friendList = new List<BaseData.FriendInfo>();
            if (friendType == ERFriendType.ERFriend)
            {
                friendList.AddRange(data.Friends.Values);
                friendList.Sort((a, b) => a.mIsEnergy != b.mIsEnergy ? (a.mIsEnergy ? -1 : 1) : a.Cid.CompareTo(b.Cid));
            }
            else
            {
                List<uint> cids = friendType == ERFriendType.ERRequest ? data.Applicants : friendType == ERFriendType.ERApplay ? data.Requested : data.Pushed;
                foreach (uint cid in cids)
                {
                    BaseData.FriendInfo info = new BaseData.FriendInfo();
                    info.Cid = cid;
                    info.Name = GameContext.GetInstance().getNameByCid(cid);
                    friendList.Add(info);
                }
            }
            UISystem.FriendsBhvr bhvr = GetBhvr();
            EndlessList[] lists = { bhvr.friendEnd, bhvr.requestList, bhvr.sentList, bhvr.pushList };
            GameObject[] panels = { bhvr.ItemListPanle, bhvr.RequestListPanle, bhvr.SentListPanle, bhvr.PushListPanle };
            for (int i = 0; i < lists.Length; i++)
            {
                UISystem.UITools.SetActive(panels[i], i == (int)friendType);
            }
            lists[(int)friendType].SetData(friendList.ConvertAll(f => (IEndlessDataProvider)f));
            int energyFriends = 0;
            foreach (BaseData.FriendInfo friend in data.Friends.Values)
            {
                if (friend.mIsEnergy)
                {
                    energyFriends++;
                }
            }
            UISystem.UITools.FillLabel(bhvr.FriendCount, data.Friends.Count);
            UISystem.UITools.FillLabel(bhvr.GiveEnergyFriendNum, energyFriends);
            UISystem.UITools.FillLabel(bhvr.GiveEnergyNum, data.SendEnergyToday);
            UISystem.UITools.SetActive(bhvr.FriendPointObj, energyFriends > 0);
            UISystem.UITools.SetActive(bhvr.HasRequestObj, data.Applicants.Count > 0);
            UISystem.UITools.SetActive(bhvr.ChangeFriendBtnObj, friendType == ERFriendType.ERPushFriend);
        }

        /// <summary>The tab toggles: friends, players asking, players asked.</summary>
        private void OnClickBtnChange()
        {
            UIToggle[] toggles = GetBhvr().ChangeCheckbox;
            for (int i = 0; i < toggles.Length; i++)
            {
                if (toggles[i] != null && toggles[i].value)
                {
                    friendType = (ERFriendType)i;
                }
            }
            UpdateEffect();
        }

        /// <summary>Shows the players the server suggests, and asks it for another batch.</summary>
        private void OnClickChangeFBrnBtnMes()
        {
            friendType = ERFriendType.ERPushFriend;
            ChatRequester.AskPlayerStateInfo(EPlayerInfoTag.E_PlayerInfoTag_RPushFriend, 0);
            UpdateEffect();
        }

        private void OnClickSearchBtn()
        {
            BhvrViewBase<SearchFriendPanel, UISystem.SearchFriendBhvr>.GetInstance().OpenWindow();
        }

        /// <summary>Opens the friends' messages: their energy gifts and help coins to take.</summary>
        private void OnClickMessage()
        {
            BehaviourLocator<MessageWindow, UISystem.MessageBhvr>.GetInstance().OpenWindow();
        }

        /// <summary>Refuses every player asking to be friends.</summary>
        private void OnClickClearOfReceive()
        {
            FriendData data = GameContext<FriendData>.instance;
            if (data.Applicants.Count == 0)
            {
                BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_NoApplyFriends));
                return;
            }
            foreach (uint cid in data.Applicants)
            {
                ChatRequester.RequestOperatFriend(cid, 1);
            }
            data.Applicants.Clear();
            UpdateEffect();
        }

        /// <summary>Takes back every request the character sent.</summary>
        private void OnClickClearOfSent()
        {
            FriendData data = GameContext<FriendData>.instance;
            if (data.Requested.Count == 0)
            {
                BehaviourLocator<NotifyMessageBox, UISystem.NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_NoApplyFriends));
                return;
            }
            foreach (uint cid in data.Requested)
            {
                ChatRequester.RequestDeleteFriend(cid);
            }
            data.Requested.Clear();
            UpdateEffect();
        }

        /// <summary>Makes the list sort and refresh again at the next tick.</summary>
        public void UpdateEffect()
        {
            sortTimer = 0f;
        }

        /// <summary>Opens the chat window on a private chat with the player.</summary>
        public void OpenPrivateChatWin(uint cid)
        {
            ChatPanel chat = BehaviourLocator<ChatPanel, UISystem.ChatBhvr>.GetInstance();
            chat.ShowTab(ChatPanel.CheckType.EPrivat);
            chat.GetBhvr().PrivateCidInput.value = cid.ToString();
        }
    }
}
