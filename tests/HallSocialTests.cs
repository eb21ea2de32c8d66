/*
 * Drives the hall's friends, chat and ranking features across several runs of the game. Restart
 * separates the runs, and the server keeps what each character did, so one character's action is
 * checked from the other character's run. Enter logs in with the lowercased name as the account
 * and opens the hall through ServerTest.OpenHall. The other helpers script controls through Input
 * and wait for server replies with Until, reading the results from the notify box, the chat panel
 * and rows found by their clone names.
 */
using System.Collections.Generic;
using System.Linq;
using Gameplay;
using UISystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The hall's friends, chat and ranking jobs against the game server stand-in, each character in
    /// its own run of the game (the hall as SwitchHall opens it, see ServerTest.OpenHall).
    /// </summary>
    public class HallSocialTests : ServerTest
    {
        /// <summary>Enters the character in the hall; its cid.</summary>
        static uint Enter(string name)
        {
            // The account is the character's name in lowercase, so "Bob" logs in as the account
            // "bob".
            OpenHall(name.ToLowerInvariant(), name);
            return GameContext.GetInstance().Cid;
        }

        static string Notified()
        {
            NotifyMessageBox box = BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance();
            // Returns null while the notify box is hidden, so a comparison with an expected text
            // fails until a notice appears.
            return box.isActive ? box.GetBhvr().MessageText.text : null;
        }

        /// <summary>Clicks the button of a friend list's first row.</summary>
        static void Row(EndlessList list, string action)
        {
            // Until's result is ignored here. If no row appears in time, the click below targets a
            // row that does not exist.
            Until(() => list.GetComponentsInChildren<FriendEndlessItem>().Length > 0);
            // The path names the first row by its clone name, "FriendEndlessItem(Clone)0", under
            // the list's UIGrid.
            Input("click FriendsBhvr/" + list.name + "/UIGrid/FriendEndlessItem(Clone)0/" + action);
        }

        /// <summary>Writes a private line to the receiver, submitting once the chat's wait between lines is over.</summary>
        static void Say(string receiver)
        {
            // The line's text is "hi" followed by the receiver, which is how later checks find
            // "hiBob" and "hiAll".
            Input("type ChatBhvr/PrivateCidInput " + receiver, "type ChatBhvr/TextInputer hi" + receiver);
            Submit();
            // An empty input box after submitting shows that the chat panel accepted the line.
            Assert.Equal(0, BehaviourLocator<ChatPanel, ChatBhvr>.GetInstance().GetBhvr().TextInputer.value.Length);
        }

        /// <summary>Clicks the send button once its count down is over (it is disabled till then).</summary>
        static void Submit()
        {
            // The send button stays disabled during the count down between lines, so the test
            // waits a second and then polls until it is enabled.
            Input("wait 1");
            Assert.True(Until(() => BehaviourLocator<ChatPanel, ChatBhvr>.GetInstance().GetBhvr().SendMsgBtn.isEnabled));
            Input("click ChatBhvr/OnSubmitText");
        }

        static void Tab(ERFriendType type)
        {
            // The tab checkbox is named by the enum's integer value, and the change button applies
            // the chosen tab.
            Input("click FriendsBhvr/ChangeCheckbox" + (int)type, "click FriendsBhvr/OnClickBtnChange");
        }

        /// <summary>The text of a label of a list's row at a place in its list, or null.</summary>
        static string RowText<TRow>(int place, System.Func<TRow, UILabel> label) where TRow : UnityEngine.Component
        {
            // GameObject.Find looks for an active object named by the row type, "(Clone)" and the
            // index. If none is found, the method returns null rather than throwing.
            UnityEngine.GameObject row = UnityEngine.GameObject.Find(typeof(TRow).Name + "(Clone)" + place);
            return row != null ? label(row.GetComponent<TRow>()).text : null;
        }

        [Fact]
        public void AFriendRequestFoundBySearchReachesTheOtherCharacterWhoAcceptsAndGivesEnergyOnceADayThatTheFriendTakesFromItsMessages()
        {
            // Bob is created first so that Ann's search in the next run can find him by name.
            uint bob = Enter("Bob");
            Restart();
            uint ann = Enter("Ann");
            Input("click GameHallBhvr/FriendBtnMsg", "click FriendsBhvr/OnClickSearchBtn",
                "type SearchFriendBhvr/SearchInput Nobody", "click SearchFriendBhvr/OnSearch");
            Assert.True(Until(() => Notified() == StaticText.LoadString(StaticText.TextType.ST_PlayerNameNoExist)));
            Input("type SearchFriendBhvr/SearchInput Bob", "click SearchFriendBhvr/OnSearch");
            Assert.True(Until(() => BhvrViewBase<SearchFriendPanel, SearchFriendBhvr>.GetInstance().searchedPlayerId == bob));
            Input("click SearchFriendBhvr/OnAddFriend");
            Assert.True(Until(() => GameContext<FriendData>.instance.Requested.Contains(bob)));

            Restart();
            Enter("Bob");
            Input("click GameHallBhvr/FriendBtnMsg");
            FriendsBhvr friends = BehaviourLocator<FriendsWindow, FriendsBhvr>.GetInstance().GetBhvr();
            // In Bob's own run, Ann's request arrives as an applicant, and accepting it must leave
            // no applicants.
            Assert.True(Until(() => GameContext<FriendData>.instance.Applicants.Contains(ann)));
            Tab(ERFriendType.ERRequest);
            Row(friends.requestList, "OnClickAgreeBtn");
            Assert.True(Until(() => GameContext<FriendData>.instance.Friends.ContainsKey(ann) && GameContext<FriendData>.instance.Applicants.Count == 0));

            Tab(ERFriendType.ERFriend);
            Row(friends.friendEnd, "OnClickGiveBtn");
            // Giving energy clears the friend's mIsEnergy flag and counts one gift today. A second
            // gift to the same friend is refused with FriendGiveEnergy_Gave.
            Assert.True(Until(() => !GameContext<FriendData>.instance.Friends[ann].mIsEnergy && GameContext<FriendData>.instance.SendEnergyToday == 1));
            Row(friends.friendEnd, "OnClickGiveBtn");
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_FriendGiveEnergy_Gave)));

            Restart();
            Enter("Ann");
            // Ann's energy is read before the gift is collected, so the later check sees it rise.
            uint energy = GameContext.GetInstance().GetCoin(ECoinFamily.E_CoinFamily_Energy);
            CharacterMailData messages = GameContext<CharacterMailData>.instance;
            Input("click GameHallBhvr/FriendBtnMsg", "click FriendsBhvr/OnClickMessage", "click FriendsBhvr/Hide");
            // Exactly one message is expected, and it is from Bob.
            Assert.True(Open<MessageWindow>() && messages.GetMessages(false).Single().Cid == bob);
            Assert.True(Until(() => RowText<MessageItem>(0, row => row.FriendName) == string.Format(StaticText.LoadString(StaticText.TextType.mail_help_others), "Bob")));
            Input("click MessageBhvr/GetAllBtn");
            Assert.True(Until(() => GameContext.GetInstance().GetCoin(ECoinFamily.E_CoinFamily_Energy) > energy && messages.GetMessages(false).Count == 0));
            Input("click MessageBhvr/HideBtn", "click GameHallBhvr/PowerRankBtnMsg", "click PKRankBhvr/OnBtnTab " + (int)PKRankKey.BtnType.FriendBtn);
            Assert.True(Until(() => RowText<PKRankItem>(1, row => row.rankIndex) != null));
            // The friend tab of the power ranking holds Ann and Bob, numbered 1 and 2.
            Assert.Equal(new[] { "1", "2" }, new[] { RowText<PKRankItem>(0, row => row.rankIndex), RowText<PKRankItem>(1, row => row.rankIndex) });
        }

        [Fact]
        public void APrivateLineReachesItsReceiverAtItsNextPollAndALineToANameNobodyHasIsRefusedAndAWorldLineNeedsABoughtLoudspeaker()
        {
            Enter("Bob");
            Restart();
            Enter("Ann");
            Input("click GameHallBhvr/OnChatClick", "click ChatBhvr/OnTabClick " + (int)ChatPanel.CheckType.EPrivat);
            Say("Nobody");
            // A private line to a name no character has is refused with SearchChar_NotExist and is
            // never delivered.
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_SearchChar_NotExist)));
            Say("Bob");
            Input("click GameHallBhvr/OnClickSignIn", "click SignInBhvr/SignToday");
            // The daily sign-in gives Ann coins, which the loudspeaker purchase below needs.
            Assert.True(Until(() => GameContext.GetInstance().GetCoin(ECoinFamily.E_CoinFamily_Coin) > 0));
            Input("click GameHallBhvr/OnChatClick", "click ChatBhvr/OnTabClick " + (int)ChatPanel.CheckType.ECommon);
            Input("type ChatBhvr/TextInputer hiAll");
            Submit();
            // A world line sent with no loudspeaker opens the buy panel instead of sending.
            Assert.True(BehaviourLocator<BuyTrumpePanel, BuyTrumpeBhvr>.GetInstance().isActive);
            Input("click BuyTrumpeBhvr/confirm");
            Assert.True(Until(() => ChatPanel.TrumpetCount() == 1));
            Say("All");
            // The loudspeaker bought here is used up by sending the world line.
            Assert.True(Until(() => ChatPanel.TrumpetCount() == 0));

            Restart();
            uint bob = Enter("Bob");
            Input("click GameHallBhvr/OnChatClick");
            // Bob's next poll must bring his private line addressed to his cid, but not the line
            // sent to "Nobody".
            Assert.True(Until(() => GameContext.GetInstance().GetChat().GetNewMessageList(EChatType.EChatType_Lead).Any(line => line.Text == "hiBob" && line.ToCid == bob)));
            Assert.DoesNotContain(GameContext.GetInstance().GetChat().GetNewMessageList(EChatType.EChatType_Lead), line => line.Text == "hiNobody");
            Assert.True(Until(() => GameContext.GetInstance().GetChat().GetNewMessageList(EChatType.EChatType_World).Any(line => line.Text == "hiAll")));
            ChatBhvr chat = BehaviourLocator<ChatPanel, ChatBhvr>.GetInstance().GetBhvr();
            // Only the line's end is matched, because the shown label can carry text before it.
            Assert.True(Until(() => chat.grid.GetComponentsInChildren<UILabel>().Any(label => label.text.EndsWith("hiAll"))));
        }

        [Fact]
        public void ThePowerRankingOrdersTheCharactersByTheirWornEquipmentAndTheMessageLeftOnTheRankRowIsTheMoodOthersSee()
        {
            uint bob = Enter("Bob");
            LevelRankLeaveWindow leave = BehaviourLocator<LevelRankLeaveWindow, LevelRankLeaveMsgBhvr>.GetInstance();
            leave.OpenWindow();
            Input("type LevelRankLeaveMsgBhvr/MessageInput Topgun", "click LevelRankLeaveMsgBhvr/OnSubmitLeaveMsg");
            // The leave-message window closes once the message is accepted. Its text is the Mood
            // that other characters see later.
            Assert.True(Until(() => !leave.isActive));

            Restart();
            uint ann = Enter("Ann");
            CharacterDataHub hub = GameContext.GetInstance();
            // Ann puts on the item at index 1 as her deputy weapon, which raises her power above
            // Bob's.
            Input("click GameHallBhvr/ChangeEquipBtnMsg", "click EquipChangeBhvr/OnClickDeputyEquipRelace", "click ChooseEquipBhvr/OnItemClick 1");
            Assert.True(Until(() => hub.GetEquips().GetItemByPos(EEquipPos.EEP_DEPUTY_WEAPON) != null));
            List<SPlayerInfoRankValueNode> ranks = null;
            // Keeps the latest non-null rank list, so full-info packets without ranking data do
            // not overwrite it.
            NetworkDispatcher.GetInstance().Register<PlayerFullInfoPacket>(p => ranks = p.RankValueInfo != null ? p.RankValueInfo.mRankList : ranks);
            Input("click GameHallBhvr/PowerRankBtnMsg");
            Assert.True(Until(() => ranks != null));
            Assert.Equal(new[] { ann, bob }, ranks.Select(row => row.mCid));
            // A character's rank value is its attack plus its defense, and Ann's puts her first.
            Assert.Equal(hub.GetAttack() + hub.GetDefense(), ranks[0].mRankValue);
            BehaviourLocator<OtherInfo, OtherInfoBhvr>.GetInstance().LookupInfoWindows(bob);
            Assert.True(Until(() => BehaviourLocator<OtherInfo, OtherInfoBhvr>.GetInstance().GetBhvr().Mood.text == "Topgun"));
            BehaviourLocator<OtherInfo, OtherInfoBhvr>.GetInstance().LookupInfoWindows(ann);
            // Looking up Ann shows her power as the same rank value the server sent.
            Assert.True(Until(() => BehaviourLocator<OtherInfo, OtherInfoBhvr>.GetInstance().GetBhvr().Power.text == ranks[0].mRankValue.ToString()));
        }
    }
}
