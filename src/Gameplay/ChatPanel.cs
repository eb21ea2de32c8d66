/*
 * Runs the chat window. Each CheckType tab maps by index to a channel in ChatTypes. Opening or
 * switching a tab rebuilds the line list from the chat data: on the world tab the pending airship
 * help requests are merged in, everything is sorted by time, and the lines are marked read. Tick
 * rebuilds the list when a new line arrives and counts down the send cooldown kept in lastChatTime
 * and spanTime. OnSubmitText checks the text, the receiver, the cooldown and the loudspeaker count
 * before sending. Line cells are pooled in mMsgCell and reused between rebuilds.
 */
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
        /// The order must match the channels added to ChatTypes in Init, because ShowTab uses the
        /// value as an index. ELimit means no tab has been chosen yet.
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
        /// Sorts ascending by timeNode, so the oldest line comes first and the newest last.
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
        /// Starts at construction time, so sending is blocked for the first spanTime seconds.
        /// </summary>
        System.DateTime lastChatTime = System.DateTime.Now;
        /// <summary>
        /// The cooldown between sent lines, in seconds.
        /// </summary>
        float spanTime = 5f;

        #endregion

        #endregion

        #region public Func 
        /// <summary>
        /// ELimit means no tab has been shown yet; OpenWindow then starts on ECommon.
        /// </summary>
        public CheckType CheckFilter = CheckType.ELimit;
        public bool IsOpen = false;
        public bool IsBusy = false;
        public  List<GameObject> CheckedObjects = new List<GameObject>();
        public List<EChatType> ChatTypes = new List<EChatType>();
        #endregion

        /// <summary>
        /// The channel each CheckType shows: world, warband, private (the friends' channel), the
        /// composite game channel and the room.
        /// </summary>
        public override void Init()
        {
            // Index i of ChatTypes is the channel of CheckType i: world, warband (team), private
            // (lead), composite (game), room (group).
            base.Init();
            ChatTypes.Clear();
            ChatTypes.Add(EChatType.EChatType_World);
            ChatTypes.Add(EChatType.CHAT_TYPE_TEAM);
            ChatTypes.Add(EChatType.EChatType_Lead);
            ChatTypes.Add(EChatType.EChatType_Game);
            ChatTypes.Add(EChatType.EChatType_Group);
        }

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessageOneMessage(ChatBhvr.GroupKey.OnSelectBiaoQing, OnSelectBiaoQing);
            GetBhvr().RegisterMessage(ChatBhvr.GroupKey.OnSubmitText, OnSubmitText);
            GetBhvr().RegisterMessageOneMessage(ChatBhvr.GroupKey.OnTabClick, OnTabClick);
            GetBhvr().RegisterMessage(ChatBhvr.GroupKey.ShowBiaoQingFrame, ShowBiaoQingFrame);
            GetBhvr().RegisterMessage(ChatBhvr.GroupKey.OnHide, CloseWindow);
            GetBhvr().RegisterMessage(ChatBhvr.GroupKey.OnCloseBiaoQing, OnCloseBiaoQing);
            GetBhvr().RegisterMessage(ChatBhvr.GroupKey.OnHelpDefence, OnHelpDefence);
        }

        /// <summary>Opens on the channel last shown (the world at first) and asks for new lines.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            IsOpen = true;
            // Reopening returns to the tab last shown.
            ShowTab(CheckFilter == CheckType.ELimit ? CheckType.ECommon : CheckFilter);
            // Asks the chat data to fetch new lines at once, so they appear without waiting.
            GameContext.GetInstance().GetChat().RequestImidiately();
        }

        public override void CloseWindow()
        {
            base.CloseWindow();
            IsOpen = false;
        }

        /// <summary>
        /// While open, shows the channel again when a line came that is not shown, and counts down
        /// the seconds before the next line may be sent.
        /// </summary>
        public override void Tick()
        {
            base.Tick();
            if (!isActive || GetBhvr() == null)
            {
                return;
            }
            // Shows the list again only when the newest new line is not among the lines already
            // shown; if nothing new came, the cells are not rebuilt.
            List<CharacterChatData.Message> messages = GameContext.GetInstance().GetChat().GetNewMessageList(_chatType);
            if (messages.Count > 0 && (mRecentlyChatRecords == null || !mRecentlyChatRecords.Contains(messages[messages.Count - 1])))
            {
                ShowMessages();
            }
            // Seconds left before the next send, rounded up. For example, 2.3 seconds after a send
            // with spanTime 5, ceil(2.7) gives 3; once spanTime has passed the value is 0 or less.
            _chatCoolTime = (int)Math.Ceiling(spanTime - (DateTime.Now - lastChatTime).TotalSeconds);
            // The send button is enabled only when the countdown has reached 0, and the countdown
            // label is blank then.
            GetBhvr().SendMsgBtn.isEnabled = _chatCoolTime <= 0;
            UITools.FillLabel(GetBhvr().BtnCountDown, _chatCoolTime > 0 ? _chatCoolTime.ToString() : string.Empty);
        }

        /// <summary>Opens the window if needed and shows one channel.</summary>
        public void ShowTab(CheckType type)
        {
            // When the window is closed, the tab is stored and OpenWindow shows it through its own
            // ShowTab call.
            if (!isActive)
            {
                CheckFilter = type;
                OpenWindow();
                return;
            }
            CheckFilter = type;
            // Casts the tab to an index into ChatTypes, which relies on the order kept in Init.
            _chatType = ChatTypes[(int)type];
            ChatBhvr bhvr = GetBhvr();
            // The private tab swaps the public input for one that also takes the receiver.
            // Loudspeakers show only on the world tab.
            UITools.SetActive(bhvr.IDInputObj, type == CheckType.EPrivat);
            UITools.SetActive(bhvr.PublicInputObj, type != CheckType.EPrivat);
            UITools.SetActive(bhvr.goTrumpet, type == CheckType.ECommon);
            UITools.SetActive(bhvr.goComposite, type == CheckType.EComposite);
            UITools.SetActive(bhvr.goRoom, type == CheckType.ERoom);
            ShowMessages();
        }

        /// <summary>
        /// Shows the lines of the channel, oldest first (the world with the pending airship help
        /// requests), marks them read and shows the unread marks and the loudspeakers left.
        /// </summary>
        private void ShowMessages()
        {
            ChatBhvr bhvr = GetBhvr();
            CharacterDataHub hub = GameContext.GetInstance();
            CharacterChatData chat = hub.GetChat();
            // A new list is built so that the help requests merged below do not change the chat
            // data's own list.
            mRecentlyChatRecords = new List<CharacterChatData.Message>(chat.GetMessageList(_chatType));
            if (CheckFilter == CheckType.ECommon)
            {
                foreach (SPlayerInfoAirShipHelpNode node in hub.GetHelpRequests())
                {
                    // Help requests are wrapped as airship-assistance lines and appear only on the
                    // world tab.
                    mRecentlyChatRecords.Add(new CharacterChatData.Message(node, EChatType.EChatType_AirshipAssistance));
                }
            }
            // Sorting after the merge places the help requests among the chat lines by time.
            mRecentlyChatRecords.Sort(new CmpareSocre());
            // The lines are marked read before the unread marks below are set, so the tab being
            // viewed shows no unread mark.
            chat.MsgWasReaded(_chatType);
            for (int i = 0; i < mRecentlyChatRecords.Count; i++)
            {
                // The pool grows by one cell only when a line has no cell yet; earlier cells are
                // reused.
                if (i == mMsgCell.Count)
                {
                    GameObject cell = UnityEngine.Object.Instantiate(bhvr.ChatItemPrefab);
                    // The cell is placed under the grid and its scale reset to one, so the grid
                    // lays it out at normal size.
                    cell.transform.parent = bhvr.grid.transform;
                    cell.transform.localScale = Vector3.one;
                    mMsgCell.Add(cell);
                }
                mMsgCell[i].SetActive(true);
                mMsgCell[i].GetComponent<ChatItem>().SetData(mRecentlyChatRecords[i]);
            }
            // Cells beyond the current line count are hidden, not destroyed, so a longer list
            // later can reuse them.
            for (int i = mRecentlyChatRecords.Count; i < mMsgCell.Count; i++)
            {
                mMsgCell[i].SetActive(false);
            }
            // The grid is laid out again after cells were shown or hidden.
            bhvr.grid.Reposition();
            UITools.SetActive(bhvr.CommonHasNewMsg.gameObject, chat.HasNewMsg(EChatType.EChatType_World));
            UITools.SetActive(bhvr.PersonHasNewMsg.gameObject, chat.HasNewMsg(EChatType.EChatType_Lead));
            UITools.SetActive(bhvr.WarbandHasNewMsg.gameObject, chat.HasNewMsg(EChatType.CHAT_TYPE_TEAM));
            UITools.SetActive(bhvr.helpDefence, hub.GetHelpRequests().Count > 0);
            UITools.FillLabel(bhvr.LabelTrumpetCount, TrumpetCount());
        }

        /// <summary>The loudspeakers in the bag; one is used by each world line.</summary>
        public static uint TrumpetCount()
        {
            EquipItem trumpet = GameContext.GetInstance().FindItemByTypeId((uint)ItemType.Prop_Material_Trumpet);
            // A missing loudspeaker item counts as 0.
            return trumpet != null ? trumpet.Count : 0;
        }

        /// <summary>Shows the lines again after messages changed, when the window is open.</summary>
        public void RefreshMessages()
        {
            if (isActive && GetBhvr() != null)
            {
                ShowMessages();
            }
        }

        /// <summary>The channel tabs, in CheckType order.</summary>
        private void OnTabClick(int tab)
        {
            ShowTab((CheckType)tab);
        }

        /// <summary>
        /// Sends the line written, unless it is empty, has no receiver on the private channel, comes
        /// before spanTime has passed, or is a world line without a loudspeaker (which offers the
        /// loudspeaker shop).
        /// </summary>
        private void OnSubmitText()
        {
            ChatBhvr bhvr = GetBhvr();
            NotifyMessageBox notify = BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance();
            string text = bhvr.TextInputer.value;
            // Text made only of spaces is refused, the same as empty text.
            if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
            {
                notify.AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_MsgCantBeNull));
                return;
            }
            uint toCid = 0;
            string toName = string.Empty;
            if (CheckFilter == CheckType.EPrivat)
            {
                toName = bhvr.PrivateCidInput.value;
                if (string.IsNullOrEmpty(toName))
                {
                    notify.AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_ReceiverNameCantBeNull));
                    return;
                }
                // A receiver that parses as a number is taken as a character id, and the name is
                // cleared. For example, "1234" sends to id 1234 with no name; "Bob" keeps the name
                // and sends with id 0.
                if (uint.TryParse(toName, out toCid))
                {
                    toName = string.Empty;
                }
                // Refuses a line addressed to the player's own id or name.
                if (toCid == GameContext.GetInstance().Cid || toName == GameContext.GetInstance().CharName)
                {
                    notify.AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_NoChatToSelf));
                    return;
                }
            }
            // Checked again here because Tick only updates the button, and the cooldown must hold
            // however the send message arrives.
            if ((DateTime.Now - lastChatTime).TotalSeconds < spanTime)
            {
                notify.AddMessageBox(StaticText.LoadString(StaticText.TextType.WAIT_A_MINUTE));
                return;
            }
            // A world line needs a loudspeaker. Without one, the loudspeaker shop opens and
            // nothing is sent.
            if (CheckFilter == CheckType.ECommon && TrumpetCount() == 0)
            {
                notify.AddMessageBox(StaticText.LoadString(StaticText.TextType.ST_NoHaveTrumpet));
                BehaviourLocator<BuyTrumpePanel, BuyTrumpeBhvr>.GetInstance().OpenWindow();
                return;
            }
            // The cooldown starts as soon as the request is sent, without waiting for the server's
            // answer.
            lastChatTime = DateTime.Now;
            // The sent text is kept in _pendingText after the input field is cleared.
            _pendingText = text;
            bhvr.TextInputer.value = string.Empty;
            ChatRequester.SendChat(_chatType, toCid, toName, text);
        }

        /// <summary>Shows the face frame with the faces of the chat face table.</summary>
        private void ShowBiaoQingFrame()
        {
            ChatBhvr bhvr = GetBhvr();
            List<string> codes = ChatFaceCsv.Instance.GetChatFaceCodes();
            // Stops at whichever runs out first, the face sprites or the face codes.
            for (int i = 0; i < bhvr.BiaoQingSps.Length && i < codes.Count; i++)
            {
                UITools.FillSprite(bhvr.BiaoQingSps[i], ChatFaceCsv.Instance.GetChatFaceFullName(codes[i]));
            }
            UITools.SetActive(bhvr.BiaoQingFrame, true);
        }

        /// <summary>Writes the face chosen (its place in the face table) into the line and closes the frame.</summary>
        private void OnSelectBiaoQing(int face)
        {
            List<string> codes = ChatFaceCsv.Instance.GetChatFaceCodes();
            if (face >= 0 && face < codes.Count)
            {
                // Appends the face's code to the text in the input, so the face travels inside the
                // line.
                GetBhvr().TextInputer.value += codes[face];
            }
            OnCloseBiaoQing();
        }

        private void OnCloseBiaoQing()
        {
            UITools.SetActive(GetBhvr().BiaoQingFrame, false);
        }

        /// <summary>Agrees to defend the airship of the first pending help request.</summary>
        private void OnHelpDefence()
        {
            List<SPlayerInfoAirShipHelpNode> requests = GameContext.GetInstance().GetHelpRequests();
            if (requests.Count > 0)
            {
                // Always agrees to the request at index 0, the first one pending.
                ChatRequester.AgreeAirShipHelp(0);
            }
        }
    }
}
