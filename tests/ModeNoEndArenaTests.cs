using Gameplay;
using UISystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The endless screen from the hall, as UIManager.SwitchHall opens it on a
    /// character logged in through the server stand-in (the screens opened as JumpWindowUtil and the
    /// mode portal open them).
    /// </summary>
    public class ModeNoEndArenaTests : ServerTest
    {
        [Fact]
        public void TheEndlessScreenRefusesABeginShortOfEnergyAndWithEnoughBeginsItsRoomThroughGameFlow()
        {
            OpenHall("nea", "Nea");
            BehaviourLocator<NoEnd, NoEndBhvr>.GetTaskProgressBar().nxq();
            Assert.True(Until(() => Open<NoEnd>()));
            Assert.Equal("9", BehaviourLocator<NoEnd, NoEndBhvr>.GetTaskProgressBar().GetBhvr().CostEngry.text);
            Input("click NoEndBhvr/OnBeginBtn");
            Assert.Equal(StaticText.LoadString(StaticText.TextType.ST_EnergyShort), BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetTaskProgressBar().GetBhvr().MessageText.text);
            Assert.Null(GameFlow.GetLevelData());

            // The energy a PlayerCoinPacket would bring.
            GameContext.GetInstance().UpdateCoin((byte)ECoinFamily.E_CoinFamily_Energy, 20);
            Input("click NoEndBhvr/OnBeginBtn");
            Assert.NotNull(GameFlow.GetLevelData());
            Assert.Equal(10001, GameFlow.GetInstance().GetGamePlay().OutlandInfo.OutlandID);
            Assert.False(Open<NoEnd>());
        }
    }
}
