using Gameplay;
using UISystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rob screens from the hall, as UIManager.SwitchHall opens it on a character logged in
    /// through the server stand-in (the rob screen opened as the mode portal opens it).
    /// </summary>
    public class ModeRobTests : ServerTest
    {
        [Fact]
        public void TheRobScreenShowsTheShipSentOutAndRefusesASecond()
        {
            OpenHall("rob", "Rob");
            BehaviourLocator<RobPanel, RobBhvr>.GetTaskProgressBar().nxq();
            Assert.True(Until(() => Open<RobPanel>()));

            // The answer PlayerLinkPacket brings to MineTypeWindow's send.
            PlayerLinkPacket sent = new PlayerLinkPacket();
            sent.Flags = (ushort)global::EAirShipType.E_AirShipType_Free01;
            sent.Time = 600;
            GameContext<AirShipManager>.instance.OnAirShipOpened(sent);
            Assert.True(Until(() => BehaviourLocator<RobPanel, RobBhvr>.GetTaskProgressBar().GetBhvr().ShipName.text == CSVData.AirShipTemplateCsv.Instance.GetShipDataByType(global::EAirShipType.E_AirShipType_Free01).AirShipName));

            Input("click RobBhvr/OnSendShip");
            Assert.Equal(StaticText.LoadString(StaticText.TextType.ST_AirShipOpening), BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetTaskProgressBar().GetBhvr().MessageText.text);
            Assert.False(Open<MineTypeWindow>());
        }

        [Fact]
        public void ARaidRecordIsAWinWhenTheAttackTookARewardOrTheDefenceLostNone()
        {
            OpenHall("rec", "Rec");
            SPlayerInfoAirShipKillInfo kills = new SPlayerInfoAirShipKillInfo();
            kills.mAttackCount = 2;
            kills.mInfo = new SPlayerInfoAirShipKillInfoNode[4];
            kills.mInfo[0].mIndex = 1;
            kills.mInfo[0].mAwardCount = 50;
            kills.mInfo[1].mIndex = 2;
            kills.mInfo[2].mIndex = 3;
            kills.mInfo[3].mIndex = 4;
            kills.mInfo[3].mAwardCount = 30;
            AirShipManager manager = GameContext<AirShipManager>.instance;
            manager.UpdateData(null, kills);

            Assert.Equal(new[] { true, false }, manager.GetRecords(true).ConvertAll(r => r.IsWin).ToArray());
            Assert.Equal(new[] { true, false }, manager.GetRecords(false).ConvertAll(r => r.IsWin).ToArray());
        }
    }
}
