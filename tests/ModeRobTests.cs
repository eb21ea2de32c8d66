/*
 * Tests of the rob mode screens, run through scripted clicks (Input), polling waits (Until) and
 * panel lookups from ServerTest. OpenRob and SendShip are the shared setup: OpenRob goes from the
 * hall through the outland portal to the rob panel, and SendShip sends one ship and waits for
 * AirShipManager to list it. Some tests then act only through the UI. Others feed a kill section
 * straight into AirShipManager.UpdateData and check the records or record rows it produces. The
 * raid test plays two characters in turn, calling Restart between them, so the second one's search
 * finds the first one's ship.
 */
using Gameplay;
using UISystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rob screens from the hall, as UIManager.SwitchHall opens it on a character logged in
    /// through the server stand-in (the rob screen opened from the mode portal).
    /// </summary>
    public class ModeRobTests : ServerTest
    {
        /// <summary>
        /// Waits on the hall's switch callback before clicking, so the clicks reach a loaded hall;
        /// fails the test if the rob panel never opens.
        /// </summary>
        private static RobPanel OpenRob(string account, string character)
        {
            OpenHall(account, character);
            SwitchCalledBack();
            Input("click GameHallBhvr/OutlandBtnMsg", "click OutlandPortalBhvr/Rob");
            Assert.True(Until(() => Open<RobPanel>()));
            return BehaviourLocator<RobPanel, RobBhvr>.GetInstance();
        }

        private static void SendShip()
        {
            // Sends with mine type 0. The wait needs exactly one own ship, so the character must
            // have had none before.
            Input("click RobBhvr/OnSendShip", "click MineTypeBhvr/OnMineTypeBtn 0");
            Assert.True(Until(() => GameContext<AirShipManager>.instance.GetMyAirShips().Count == 1));
        }

        [Fact]
        public void TheRobScreenSendsOutAFreeShipThatCannotBeCollectedOnItsWayAndAsksHelpForIt()
        {
            RobPanel rob = OpenRob("rob", "Rob");
            SendShip();
            // The panel shows the sent ship with the Free01 template's name.
            Assert.True(Until(() => rob.GetBhvr().ShipName.text == CSVData.AirShipTemplateCsv.Instance.GetShipDataByType(global::EAirShipType.E_AirShipType_Free01).AirShipName));
            // A second send while a ship is out gives the "opening" notice instead of a second
            // ship.
            Input("click RobBhvr/OnSendShip");
            Assert.Equal(StaticText.LoadString(StaticText.TextType.ST_AirShipOpening), BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().GetBhvr().MessageText.text);

            Input("click RobBhvr/OnCollect");
            // Collecting before the ship's trip finishes is refused with NoFinish.
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_AirShipCoin_NoFinish)));
            Input("click RobBhvr/OnHelp", "click RobHelpBhvr/OnAskHelp", "click RobHelpBhvr/OnAskHelp");
            // Each ask raises the help count, so two asks give "2".
            Assert.True(Until(() => BehaviourLocator<RobHelpPanel, RobHelpBhvr>.GetInstance().GetBhvr().HelpCount.text == "2"));
        }

        [Fact]
        public void AHelpAskedReachesTheAskersFriendWhoAgreesToItFromTheChat()
        {
            OpenHall("ann", "Ann");
            using (PvpRoomTests.OtherClient bob = new PvpRoomTests.OtherClient())
            {
                // Bob (a second client) becomes Ann's friend, sends out a ship and asks help for it.
                bob.Send(new PlayerCoinAckPacket { Amount = GameContext.GetInstance().Cid });
                // Bob's coin packet carrying Ann's cid arrives as one friend application; Bob's
                // client is pumped while waiting.
                Assert.True(bob.Pump(() => GameContext<FriendData>.instance.Applicants.Count == 1));
                // Operation 0 on the applicant is the one that, per the next wait, makes Bob a
                // friend.
                ChatRequester.RequestOperatFriend(GameContext<FriendData>.instance.Applicants[0], 0);
                Assert.True(bob.Pump(() => GameContext<FriendData>.instance.Friends.Count == 1));
                bob.Send(new PlayerAirShipStateAckPacket());
                bob.Send(new PlayerAirShipAckPacket());
                // Bob's ship state and ship packets together reach Ann as one help request.
                Assert.True(bob.Pump(() => GameContext.GetInstance().GetHelpRequests().Count == 1));
            }
            Input("click GameHallBhvr/OnChatClick", "click ChatBhvr/OnHelpDefence");
            // Agreeing from the chat's help-defence button empties the request list and shows the
            // success notice.
            Assert.True(Until(() => GameContext.GetInstance().GetHelpRequests().Count == 0));
            Assert.Equal(StaticText.LoadString(StaticText.TextType.ST_AirshipHelAgreeSuccess), BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().GetBhvr().MessageText.text);
        }

        [Fact]
        public void ASearchFindsTheOtherCharactersShipAndItsRaidWonTakesItsRewardAndGoesBackToTheHall()
        {
            OpenRob("bob", "Bob");
            SendShip();
            // Restart comes after Bob's ship is out, so Ann's search below can find it.
            Restart();
            OpenRob("ann", "Ann");
            // Coins are read before the raid so the reward can be checked as an exact gain.
            uint coins = GameContext.GetInstance().GetCoin(ECoinFamily.E_CoinFamily_Coin);
            Input("click RobBhvr/OnSearch");
            Assert.True(Until(() => Open<RobAttackPanel>()));
            RobAttackBhvr attack = BehaviourLocator<RobAttackPanel, RobAttackBhvr>.GetInstance().GetBhvr();
            Assert.True(Until(() => attack.AwardCount.text == CSVData.Outland.Instance.GetOutlandDataById(18001).GetCoin.ToString()));
            Assert.True(Until(() => attack.EnemyName.text == "Bob"));
            Input("click RobAttackBhvr/OnAttack");
            // Attacking picks outland 18001, the one whose reward was shown.
            Assert.Equal(18001, GameFlow.GetInstance().GetGamePlay().OutlandInfo.OutlandID);

            // The level loaded up to the player's join (see LevelEndTests), then the boss target's success.
            SwitchCalledBack();
            // OutlandSucceed is only called once a pawn exists, so it runs inside a loaded level.
            Assert.True(Until(() => UnityEngine.Object.FindObjectOfType<GameBase.Pawn>() != null));
            GameFlow.GetInstance().GetGamePlay().OutlandSucceed();
            Assert.Equal(GameBase.LevelType.Hall, SwitchCalledBack().Type);
            // The gain must equal the outland's coin reward exactly: with 100 coins before and a
            // reward of 50, the check waits for 150.
            Assert.True(Until(() => GameContext.GetInstance().GetCoin(ECoinFamily.E_CoinFamily_Coin) == coins + CSVData.Outland.Instance.GetOutlandDataById(18001).GetCoin));
            Assert.True(Until(() => GameContext<AirShipManager>.instance.GetRecords(true).Count == 1));
            Assert.True(GameContext<AirShipManager>.instance.GetRecords(true)[0].IsWin);
        }

        [Fact]
        public void ARaidRecordIsAWinWhenTheAttackTookARewardOrTheDefenceLostNone()
        {
            // No server job writes raid records yet (a raid's result comes with the level settlement):
            // the full info's kill section as the server would send it.
            OpenHall("rec", "Rec");
            // mAttackCount 2 makes the first two nodes attack records and the other two defence
            // records, as the expected results show.
            SPlayerInfoAirShipKillInfo kills = new SPlayerInfoAirShipKillInfo();
            kills.mAttackCount = 2;
            // The nodes are values in the array, so each field is set in place and unset awards
            // stay 0.
            kills.mInfo = new SPlayerInfoAirShipKillInfoNode[4];
            kills.mInfo[0].mIndex = 1;
            kills.mInfo[0].mAwardCount = 50;
            kills.mInfo[1].mIndex = 2;
            kills.mInfo[2].mIndex = 3;
            kills.mInfo[3].mIndex = 4;
            kills.mInfo[3].mAwardCount = 30;
            AirShipManager manager = GameContext<AirShipManager>.instance;
            manager.UpdateData(null, kills);

            // Attack: node 0 took 50, a win; node 1 took 0, a loss. Defence: node 2 lost 0, a win;
            // node 3 lost 30, a loss.
            Assert.Equal(new[] { true, false }, manager.GetRecords(true).ConvertAll(r => r.IsWin).ToArray());
            Assert.Equal(new[] { true, false }, manager.GetRecords(false).ConvertAll(r => r.IsWin).ToArray());
        }

        [Fact]
        public void ALostDefencesRecordOffersRevenge()
        {
            // A defence that lost its ship's reward, as the full info's kill section sends it; the
            // records' tab is selected as its checkbox does (the opening routine stops at its hidden index).
            OpenRob("rev", "Rev");
            // mAttackCount is left at its default, so the single node is read as a defence record.
            SPlayerInfoAirShipKillInfo kills = new SPlayerInfoAirShipKillInfo();
            kills.mInfo = new SPlayerInfoAirShipKillInfoNode[1];
            kills.mInfo[0].mIndex = 1;
            kills.mInfo[0].mAirType = (byte)global::EAirShipType.E_AirShipType_Free01;
            // A lost award of 30 makes this defence a loss, which is the case that offers revenge.
            kills.mInfo[0].mAwardCount = 30;
            GameContext<AirShipManager>.instance.UpdateData(null, kills);
            // Tab 1 is selected by its click, as the record screen's checkbox would select it.
            Input("click RobBhvr/OnRecords", "click RobRecordBhvr/OnSelectTab 1");
            // The first row is found by its instance name once the list has built it.
            Assert.True(Until(() => UnityEngine.GameObject.Find("PVPLootRecordItem(Clone)0") != null));
            PVPLootRecordItem row = UnityEngine.GameObject.Find("PVPLootRecordItem(Clone)0").GetComponent<PVPLootRecordItem>();
            Assert.True(row.FailText.gameObject.activeSelf);
            // A lost defence row shows the fail text together with both revenge objects.
            Assert.True(row.RevengeObj.activeSelf && row.RevengeBtnObj.activeSelf);
        }
    }
}
