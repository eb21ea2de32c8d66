/*
 * Drives Ann's client through the PvP entry, room, search, invitation and quick-match screens
 * while a second in-process client plays Bob. OtherClient logs in over the auth connection, moves
 * to the session connection and enters Bob, so it must be constructed before any test sends Bob's
 * packets. Its packet handlers fill public fields, and the tests poll those fields through Pump.
 * Pump steps Bob's network and Ann's engine in the same loop. Disposing OtherClient disconnects
 * Bob, and the tests use that to make him offline or drop him from a room.
 */
using System;
using System.Linq;
using Gameplay;
using GameServer;
using Network;
using UISystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The PvP entry, rooms, search, invitations and quick matches against the game server stand-in,
    /// from the hall as SwitchHall opens it (see ServerTest.OpenHall) on Ann. The other player, Bob,
    /// plays at the same time on a second client made of the game's own connection class
    /// (NetworkDispatcher) with the game's packets. Each test stops where the client is handed the
    /// arena server's address (the match itself is the arena server's).
    /// </summary>
    public class PvpRoomTests : ServerTest
    {
        /// <summary>Bob's client: logs the account in, makes or enters Bob in zone 1, then plays Bob.</summary>
        internal sealed class OtherClient : IDisposable
        {
            /// <summary>
            /// Bob's own connection, separate from the one Ann's client uses, so that both players
            /// can be online at once.
            /// </summary>
            public readonly NetworkDispatcher Net = new NetworkDispatcher();
            /// <summary>
            /// Each ServerLoginPacket overwrites this field, and the constructor watches it change
            /// to tell the session reply from the zone reply.
            /// </summary>
            public ServerLoginPacket Login;
            public ArenaNamePacket Arena;
            public ArenaIdListPacket Invitations;
            /// <summary>
            /// Set from ArenaSpawnPacket.Cid or ArenaQueuePacket.WaitSeconds, whichever arrives;
            /// the tests only check that it became nonzero and compare it with Ann's roomId.
            /// </summary>
            public uint RoomId;
            /// <summary>
            /// Holds the last S2CMessage02 index, so a test can wait for one specific refusal sent
            /// to Bob.
            /// </summary>
            public EErrorCode Error;

            public OtherClient()
            {
                bool loggedIn = false;
                // Keyed by message id rather than by packet type; the handler just marks that the
                // login step was answered.
                Net.Register(C2S.LOGIN, () => loggedIn = true);
                Net.Register<ServerLoginPacket>(p => Login = p);
                Net.Register<ArenaNamePacket>(p => Arena = p);
                Net.Register<ArenaIdListPacket>(p => Invitations = p);
                Net.Register<ArenaSpawnPacket>(p => RoomId = p.Cid);
                Net.Register<ArenaQueuePacket>(p => RoomId = p.WaitSeconds);
                Net.Register<S2CMessage02>(p => Error = (EErrorCode)p.Index);
                Net.Connect(Server.Address, Server.DefaultAuthPort, ConnectState.Auth);
                Assert.True(Pump(() => Net.IsConnected));
                Send(new LoginPacket { Account = "bob", Password = "pw" });
                // Each step waits for the server's answer before sending the next, because the
                // zone request is only valid after the login.
                Assert.True(Pump(() => loggedIn));
                Send(new ZonePriAckPacket { ZoneId = 1 });
                Assert.True(Pump(() => Login != null));
                // Kept in a local because Login is overwritten by the next ServerLoginPacket, and
                // the wait below compares against this instance.
                ServerLoginPacket key = Login;
                Net.Connect(key.Address, key.Port, ConnectState.Session);
                Assert.True(Pump(() => Net.IsConnected));
                Send(new PlayerEnterAckPacket { PlayerId = key.Key, PlayerName = "Bob" });
                // Waits for a ServerLoginPacket that is a different instance from the one that
                // gave the session address, which ends the constructor with Bob entered.
                Assert.True(Pump(() => Login != key));
            }

            public void Send(IByteReader packet)
            {
                Net.SendPacket(packet);
            }

            /// <summary>Runs both clients until done.</summary>
            public bool Pump(Func<bool> done)
            {
                // Reuses ServerTest.Until, which steps Ann's engine each round and gives up after
                // 60 s; Bob's Pump is added inside, so one wait serves both clients.
                return Until(() =>
                {
                    Net.Pump();
                    return done();
                });
            }

            public void Dispose()
            {
                Net.Disconnect(DisconncetType.ActiveDataFinishDisconn);
            }
        }

        /// <summary>
        /// Read afresh on every use, so assertions see Ann's current PvP data rather than a copy
        /// taken earlier.
        /// </summary>
        static CharacterPvpData Pvp
        {
            get { return GameContext.GetInstance().GetPvp(); }
        }

        /// <summary>The PvP entry as the hall's PK button opens it once the last easy outland is open.</summary>
        static void OpenEntry()
        {
            OpenHall("ann", "Ann");
            // Opens the window directly instead of through the PK button, which stays locked for a
            // fresh character, as the first test shows.
            BehaviourLocator<PvpEntryView, PvpEntryBhvr>.GetInstance().OpenWindow();
        }

        [Fact]
        public void TheHallsPkButtonWantsTheLastEasyOutlandAndTheEntryShowsItsPlayModeAndTheRules()
        {
            OpenHall("ann", "Ann");
            // Ann has not opened the required outland, so the button shows the island-lock tip
            // instead of the entry.
            Input("click GameHallBhvr/ClickPK");
            Assert.True(Until(() => Open<NotifyMessageBox>()));
            Assert.Equal(StaticText.LoadString(StaticText.TextType.WL_PELRITIA_JUMP_TIPS_ISLAND_LOCK),
                BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().GetBhvr().MessageText.text);
            Assert.False(Open<PvpEntryView>());
            BehaviourLocator<PvpEntryView, PvpEntryBhvr>.GetInstance().OpenWindow();
            // A freshly opened entry starts in the arena play mode.
            Assert.Equal(EPvpTeamReviveMode.E_PvpTeamReviveMode_Arena, Pvp.PlayModeData.PlayMode);
            Input("click PvpEntryBhvr/OnRule");
            PKRuleBhvr rules = BhvrViewBase<PKRuleWindow, PKRuleBhvr>.GetInstance().GetBhvr();
            Assert.True(Open<PKRuleWindow>());
            Assert.Equal(CSVData.PKRuleCsv.Instance.Dic[1].Instruction, rules.RuleText.text);
            // Toggle 1 switches the rule text from row 1 to row 2 of PKRuleCsv.
            Input("click PKRuleBhvr/OnToggle 1");
            Assert.Equal(CSVData.PKRuleCsv.Instance.Dic[2].Instruction, rules.RuleText.text);
        }

        [Fact]
        public void ARoomMadeAtTheEntryHoldsItsOwnerWhoCannotBeginAloneAndLeavesByClosingIt()
        {
            OpenEntry();
            Input("click PvpEntryBhvr/OnCreateRoom");
            // Waits for the room window and for Ann as the single left-side player.
            Assert.True(Until(() => Open<PvpPrepareRoomView>() && Pvp.CountLeftPlayer() == 1));
            Assert.True(Pvp.IsRoomOwner());
            // The room's outland must be one of the outlands listed for the current play mode.
            Assert.Contains((int)Pvp.OutlandId, Pvp.PlayModeData.PvpOutlandIdList);
            Input("click PvpPrepareRoomBhvr/OnBegin");
            // Beginning with nobody on the other side is refused with TeamSideErr.
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_Arena_TeamSideErr)));
            Input("click PvpPrepareRoomBhvr/OnClose");
            Assert.False(Pvp.IsInRoom());
            // Closing the room clears roomId back to 0, not just the window.
            Assert.Equal(0u, Pvp.roomId);
        }

        /// <summary>
        /// The search; and a room line reaches the room's members only: Ann, in no room, does not get
        /// the line Bob says in his room at the poll whose later channel brings Bob's private line to
        /// her, and gets it once she is in the room.
        /// </summary>
        [Fact]
        public void ASearchFindsAnOpenRoomOfTheModeAndJoinsItShowingItsOwnerElseItEndsWithNone()
        {
            OpenEntry();
            uint ann = GameContext.GetInstance().Cid;
            CharacterChatData chat = GameContext.GetInstance().GetChat();
            Input("click PvpEntryBhvr/OnSearchRoom");
            Assert.True(Open<PvpSearchView>());
            // With no open room, the search window closes by itself and Ann stays out of any room.
            Assert.True(Until(() => !Open<PvpSearchView>()));
            Assert.False(Pvp.IsInRoom());
            using (OtherClient bob = new OtherClient())
            {
                // Bob's friend-match room copies Ann's team, PvP, play, menu and fire choices, so
                // that Ann's later search matches it.
                bob.Send(new ArenaLoadoutPacket { Item1 = (byte)EPvpRoomMode.E_PvpRoomMode_FriendMatch, Item2 = (byte)Pvp.teamMode,
                    Item3 = (byte)Pvp.PvpMode, Item4 = (byte)Pvp.PlayMode, Item5 = (byte)Pvp.PlayMenu, Item6 = (byte)Pvp.FireMode });
                Assert.True(bob.Pump(() => bob.RoomId != 0));
                bob.Send(new ChatInfoAckPacket { Kind = (byte)EChatType.EChatType_Group, Content = "hiRoom" });
                bob.Send(new ChatInfoAckPacket { Kind = (byte)EChatType.EChatType_Lead, Cid = ann, Content = "hiAnn" });
                Input("click GameHallBhvr/OnChatClick");
                // Waiting for the private line, which Bob sent after the room line, means the room
                // line would already have arrived if it were going to.
                Assert.True(bob.Pump(() => chat.GetNewMessageList(EChatType.EChatType_Lead).Any(line => line.Text == "hiAnn")));
                Assert.Empty(chat.GetNewMessageList(EChatType.EChatType_Group));
                Input("click ChatBhvr/OnHide");
                BehaviourLocator<PvpEntryView, PvpEntryBhvr>.GetInstance().OpenWindow();
                Input("click PvpEntryBhvr/OnSearchRoom");
                // The searcher joins on the right, so Ann is seen as one right-side player and not
                // as the owner.
                Assert.True(bob.Pump(() => Open<PvpPrepareRoomView>() && Pvp.CountRightPlayer() == 1));
                Assert.Equal(bob.RoomId, Pvp.roomId);
                Assert.False(Pvp.IsRoomOwner());
                PvpPrepareRoomBhvr room = BehaviourLocator<PvpPrepareRoomView, PvpPrepareRoomBhvr>.GetInstance().GetBhvr();
                // Member names arrive after the join, so this waits for Bob's name before checking
                // for Ann's.
                Assert.True(bob.Pump(() => (room.LeftMembers.text + room.RightMembers.text).Contains("Bob")));
                Assert.Contains("Ann", room.LeftMembers.text + room.RightMembers.text);
                Input("click GameHallBhvr/OnChatClick");
                Assert.True(bob.Pump(() => chat.GetNewMessageList(EChatType.EChatType_Group).Any(line => line.Text == "hiRoom")));
            }
            // Bob's client lost, he is out of the room, whose owner Ann becomes.
            Assert.True(Until(() => Pvp.IsRoomOwner() && Pvp.CountLeftPlayer() == 0));
        }

        [Fact]
        public void AnInviteToAFriendOfflineIsRefusedAndAnInvitationAcceptedJoinsTheRoomWhoseOwnerBeginsOnceAllAreReady()
        {
            OpenEntry();
            uint ann = GameContext.GetInstance().Cid;
            using (OtherClient bob = new OtherClient())
            {
                // Bob's PlayerCoinAckPacket carries Ann's cid, and Ann's side then shows exactly
                // one applicant.
                bob.Send(new PlayerCoinAckPacket { Amount = ann });
                Input("click GameHallBhvr/FriendBtnMsg");
                Assert.True(bob.Pump(() => GameContext<FriendData>.instance.Applicants.Count == 1));
                FriendsBhvr friends = BehaviourLocator<FriendsWindow, FriendsBhvr>.GetInstance().GetBhvr();
                // Leaves only the request checkbox checked, so the change below shows the request
                // list that holds Bob.
                for (int i = 0; i < friends.ChangeCheckbox.Length; i++)
                {
                    friends.ChangeCheckbox[i].value = i == (int)ERFriendType.ERRequest;
                }
                Input("click FriendsBhvr/OnClickBtnChange");
                Assert.True(Until(() => friends.requestList.GetComponentsInChildren<FriendEndlessItem>().Length > 0));
                // Agrees to the first request item, which is the only one.
                Input("click FriendsBhvr/requestList/UIGrid/FriendEndlessItem(Clone)0/OnClickAgreeBtn");
                Assert.True(bob.Pump(() => GameContext<FriendData>.instance.Friends.Count == 1));
            }
            BehaviourLocator<PvpEntryView, PvpEntryBhvr>.GetInstance().OpenWindow();
            Input("click PvpEntryBhvr/OnCreateRoom");
            Assert.True(Until(() => Open<PvpPrepareRoomView>() && Pvp.CountLeftPlayer() == 1));
            Input("click PvpPrepareRoomBhvr/OnInvite");
            Assert.Equal("Bob", BehaviourLocator<PvpInviteView, PvpInviteBhvr>.GetInstance().GetBhvr().FriendNames.text);
            // Bob's client was disposed above, so inviting him is refused with PvpPlayerNotExist.
            Input("click PvpInviteBhvr/OnInvite 0");
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_Arena_PvpPlayerNotExist)));

            // A new client logs the same account in again, and Bob is now online.
            using (OtherClient bob = new OtherClient())
            {
                bob.Send(new ArenaLoadoutPacket { Item1 = (byte)EPvpRoomMode.E_PvpRoomMode_FriendMatch, Item2 = (byte)Pvp.teamMode,
                    Item3 = (byte)Pvp.PvpMode, Item4 = (byte)Pvp.PlayMode, Item5 = (byte)Pvp.PlayMenu, Item6 = (byte)Pvp.FireMode });
                Assert.True(bob.Pump(() => bob.RoomId != 0));
                // Bob is the room's owner and invites Ann by her cid; Ann sees the invitation
                // carrying Bob's name.
                bob.Send(new ArenaInvitePacket { Cid = ann });
                Assert.True(bob.Pump(() => Open<PvpBeInvitedView>()));
                Assert.Equal("Bob", BehaviourLocator<PvpBeInvitedView, PvpBeInvitedBhvr>.GetInstance().GetBhvr().InviterName.text);
                Input("click PvpBeInvitedBhvr/OnAccept");
                Assert.True(bob.Pump(() => Open<PvpPrepareRoomView>() && Pvp.roomId == bob.RoomId && Pvp.CountRightPlayer() == 1));
                Assert.False(Open<PvpBeInvitedView>());
                // The owner's begin fails while Ann is not ready, and the error reaches Bob's
                // client.
                bob.Send(new ArenaRoomPacket { RoomId = bob.RoomId });
                Assert.True(bob.Pump(() => bob.Error == EErrorCode.E_ECode_Arena_PvpMemberNotReady));
                // For Ann, who is not the owner, the Begin button marks her as ready.
                Input("click PvpPrepareRoomBhvr/OnBegin");
                Assert.True(bob.Pump(() => Pvp.IsPlayerBeReady()));
                bob.Send(new ArenaRoomPacket { RoomId = bob.RoomId });
                // Bob receives the arena packet, and Ann's RoomHash equals its Color, which ties
                // both players to the same match.
                Assert.True(bob.Pump(() => bob.Arena != null && Pvp.RoomHash == bob.Arena.Color));
                Assert.Equal(Server.Address, bob.Arena.Nick);
                Assert.Equal(9103, bob.Arena.Index);
                Assert.False(Open<PvpPrepareRoomView>());
            }
        }

        [Fact]
        public void AQuickMatchNobodyJoinsTimesOutAndTwoPlayersOfTheSameChoicesAreMatched()
        {
            OpenEntry();
            // Shortens the quick-match wait to 1 s, so the lone search times out within the Until
            // limit.
            Server.QuickMatchSeconds = 1;
            Input("click PvpEntryBhvr/OnQuickMatch");
            Assert.True(Until(() => Open<QuickMatchWaitingPanel>()));
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_Arena_TimeOut)));
            Assert.False(Open<QuickMatchWaitingPanel>());

            // Sets a longer wait so the pairing with Bob can happen before any timeout.
            Server.QuickMatchSeconds = 20;
            using (OtherClient bob = new OtherClient())
            {
                // Bob queues with the same five choices Ann has, which lets the two be matched.
                bob.Send(new ArenaSettingsPacket { Flag1 = (byte)Pvp.teamMode, Flag2 = (byte)Pvp.PvpMode, Flag3 = (byte)Pvp.PlayMode,
                    Flag4 = (byte)Pvp.PlayMenu, Flag5 = (byte)Pvp.FireMode });
                Input("click PvpEntryBhvr/OnQuickMatch");
                Assert.True(bob.Pump(() => bob.Arena != null && Pvp.RoomHash == bob.Arena.Color));
                // The match holds both players, split across the two sides in any way.
                Assert.Equal(2, Pvp.CountLeftPlayer() + Pvp.CountRightPlayer());
            }
        }
    }
}
