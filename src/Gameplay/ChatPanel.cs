using System.Collections;
using System.Collections.Generic;
using UISystem;
using UnityEngine;
using System;

namespace Gameplay
{
    public sealed class ChatPanel : BehaviourLocator<ChatPanel, UISystem.ChatBhvr>
    {
        #region Public Param
        /// <summary>
        /// Chat channel filter. ELimit is the count of channels and also means no filter.
        /// </summary>
        public enum CheckType
        {
            ECommon,
            EWarband,   //军团
            EPrivat,    //密聊
            EComposite,
            ERoom,
            ELimit
        }        
        #endregion

        #region Private Param

        string _ChatInfo = string.Empty;
        List<GameObject> mMsgCell = new List<GameObject>();
        List<GameObject> mMsgCell_Recently = new List<GameObject>();
        int _chatCoolTime;
        EChatType _chatType;
        bool _isLimit;
        bool _isShow;
        List<CharacterChatData.Message> mRecentlyChatRecords;
        string _pendingText;

        #region CMPARE_TIME
        /// <summary>
        /// Orders messages by timeNode in ascending order, so older messages come first. Equal
        /// times compare as 0.
        /// </summary>
        class CmpareSocre : IComparer<CharacterChatData.Message>       //返回值确定大小，若Compare返回值大于0则说明x>y
        {
            public int Compare(CharacterChatData.Message a, CharacterChatData.Message b)
            {
				if (a.timeNode > b.timeNode)
				{
					return 1;
				}
				else if (a.timeNode < b.timeNode)
				{
					return -1;
				}
                else
                {
                    return 0;
                }
            }
        }
        #endregion

        #region 时间间隔
        /// <summary>
        /// Starts at panel creation, so the first message is also subject to spanTime.
        /// </summary>
        System.DateTime lastChatTime = System.DateTime.Now;
        /// <summary>
        /// The minimum gap between sends, in seconds.
        /// </summary>
        float spanTime = 5f;

        #endregion

        #endregion

        #region public Func 
        /// <summary>
        /// Starts at ELimit, so no channel filter is selected.
        /// </summary>
        public CheckType CheckFilter = CheckType.ELimit;
        public bool IsOpen = false;
        /// <summary>
        /// IsOpen and IsBusy are public flags that other code reads to learn the panel's state.
        /// </summary>
        public bool IsBusy = false;
        public  List<GameObject> CheckedObjects = new List<GameObject>();
        public List<EChatType> ChatTypes = new List<EChatType>();
        #endregion

        /// <summary>The window's Bhvr, which holds the lobby chat frame.</summary>
        public UISystem.ChatBhvr GetLobbyFrame()
        {
            return GetBhvr();
        }

        /// <summary>Lays the chat lines out again after messages changed.</summary>
        public void jpe()
        {
            GetBhvr().grid.Reposition();
        }
    }
}
