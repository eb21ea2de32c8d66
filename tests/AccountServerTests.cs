/*
 * Runs the account jobs through the login screen's controls against the game server and checks the
 * results: logging in, choosing a zone, creating a character, logging in again, the server's
 * refusals, a dropped connection and binding a trial account. The tests rely on the helpers
 * inherited from ServerTest: LogIn, EnterZone, Restart, Input, Until, Refused and Open. Restart
 * begins a new run of the game while the server keeps the accounts and characters made before it.
 * The second-run, name-in-use and trial-binding tests depend on that.
 */
using GameServer;
using Gameplay;
using UISystem;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The account jobs as a player runs them on the login screen, against the game server stand-in.
    /// </summary>
    public class AccountServerTests : ServerTest
    {
        [Fact]
        public void ANewAccountPicksAZoneCreatesItsCharacterAndTheHallsLoadBegins()
        {
            // Starting at UnKnow means the last assertion passes only if an OnMapLoadBegin event
            // actually arrived and carried the Hall type.
            GameBase.LevelType loading = GameBase.LevelType.UnKnow;
            GameFlow.GetEventCenter().Register<LocalGame.Event.OnMapLoadBegin>(level => loading = level.Type);
            Assert.True(LogIn("ann", "pw"));
            // Three public zones are expected. Index 2 is the zone the full-zone test uses.
            Assert.Equal(3, CharacterZoneInfo.GetPublicZoneInfo().Count);
            Assert.True(EnterZone(0, "Ann"));
            // A character that has just been created is level 1.
            Assert.Equal(1u, GameContext.GetInstance().GetLevel());
            Assert.Equal(GameBase.LevelType.Hall, loading);
        }

        [Fact]
        public void ASecondRunLogsTheStoredAccountInToItsCharacterAndAnotherPasswordIsRefused()
        {
            Assert.True(LogIn("ann", "pw"));
            Assert.True(EnterZone(0, "Ann"));
            // LogIn is not called after this restart. Clicking the login button alone must log in
            // the account that the first run saved on the client.
            Restart();
            Input("click LoginBhvr/OnLoginBtnClick");
            // The public and the account's zone lists come in two replies.
            Assert.True(Until(() => CharacterZoneInfo.GetPublicZoneInfo().Count > 0 && CharacterZoneInfo.HasRoleInZone(CharacterZoneInfo.GetPublicZoneInfo()[0].ZoneId)));
            Assert.True(EnterZone(0, "Ann"));
            // If the create-character panel stays closed, EnterZone went into the existing
            // character "Ann" instead of creating another one.
            Assert.False(Open<CreateCharPanel>());
            Restart();
            // The account "ann" is stored from the first run, so this attempt fails on the
            // password and not on an unknown name.
            Assert.False(LogIn("ann", "wrong"));
            Assert.True(Refused(EErrorCode.E_ECode_Login_Password));
        }

        [Fact]
        public void ANameInUseIsRefusedAndAFullZoneLetsNoNewCharacterIn()
        {
            Assert.True(LogIn("ann", "pw"));
            Assert.True(EnterZone(0, "Ann"));
            Restart();
            Assert.True(LogIn("bob", "pw"));
            // A second account asking for the name "Ann" in the same zone must be refused with
            // HaveSameOne. The create panel stays open so another name can be tried.
            Assert.False(EnterZone(0, "Ann"));
            Assert.True(Refused(EErrorCode.E_ECode_CreateChar_HaveSameOne));
            Assert.True(Open<CreateCharPanel>());
            Restart();
            Assert.True(LogIn("cid", "pw"));
            // Zone index 2 takes no new character and answers Login_Full.
            Assert.False(EnterZone(2, "Cid"));
            Assert.True(Refused(EErrorCode.E_ECode_Login_Full));
        }

        [Fact]
        public void ALostSessionOffersToReconnectAndGoingToLoginLeavesTheSession()
        {
            Assert.True(LogIn("ann", "pw"));
            Assert.True(EnterZone(0, "Ann"));
            NetReconnMessage reconnect = BehaviourLocator<NetReconnMessage, NetReconnMessageBhvr>.GetInstance();
            // Disposing the server cuts the live session. The reconnect prompt appears on a later
            // frame, so the test waits for it with Until.
            Server.Dispose();
            Assert.True(Until(() => reconnect.isActive));
            Input("click NetReconnMessageBhvr/OnGotoLogin");
            Assert.False(reconnect.isActive);
            // Choosing to go to login clears the character context, so GetInstance returns null.
            Assert.Null(GameContext.GetInstance());
        }
    
        [Fact]
        public void ATrialPlayerBindsTheGuestAccountFromTheMenuAndTheNextRunLogsItIn()
        {
            // Trial play logs in without typing an account, so the zones are awaited directly and
            // the character "Gus" is created on the guest account.
            Input("click LoginBhvr/TrialPlay");
            Assert.True(Until(() => CharacterZoneInfo.GetPublicZoneInfo().Count > 0));
            Assert.True(EnterZone(0, "Gus"));
            UIManager.SwitchHall();
            Input("click GameHallBhvr/ShowWinBtnMsg", "click MenuBhvr/ClickUsersCenter");
            Assert.True(Open<TrialBindView>());
            Input("type TrialBindBhvr/AccountInput gus", "type TrialBindBhvr/PasswordInput pw", "click TrialBindBhvr/OnBind");
            // The bind view closes itself once the server accepts the bind. Only after that is the
            // bound name expected in the local account file.
            Assert.True(Until(() => !Open<TrialBindView>()));
            Assert.Equal("gus", LocalFileUtil.ReadAccountFromFile()[0].UserName);
            Restart();
            Input("click LoginBhvr/OnLoginBtnClick");
            // The public and the account's zone lists come in two replies.
            Assert.True(Until(() => CharacterZoneInfo.GetPublicZoneInfo().Count > 0 && CharacterZoneInfo.HasRoleInZone(CharacterZoneInfo.GetPublicZoneInfo()[0].ZoneId)));
        }
    }
}
