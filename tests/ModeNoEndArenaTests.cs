using System.Linq;
using System.Reflection;
using GameBase;
using GameServer;
using Gameplay;
using UISystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The endless, arena and hunting screens from the hall, as UIManager.SwitchHall opens it on a
    /// character logged in through the server stand-in (the endless and arena screens opened from
    /// the mode portal, the hunting screen as HuntResultWindow opens it).
    /// </summary>
    public class ModeNoEndArenaTests : ServerTest
    {
        [Fact]
        public void ACharacterAtTheEndlessUnlockLevelOpensItFromThePortalAndItsRoomLoadsTheLevelWithItsGameplayPrefab()
        {
            // The character at the endless outland's UnlockByLevel, as the levels it won would leave it.
            OpenHall("nea", "Nea");
            World world = (World)typeof(Server).GetField("mWorld", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Server);
            world.Characters.Values.Single(c => c.Name == "Nea").Level = (ushort)CSVData.Outland.Instance.GetOutlandDataById(10001).UnlockByLevel;
            Restart();
            OpenHall("nea", "Nea");
            SwitchCalledBack();
            Input("click GameHallBhvr/OutlandBtnMsg", "click OutlandPortalBhvr/NoEnd");
            Assert.True(Until(() => Open<NoEnd>()));
            Assert.Equal(ConstData.MAX_COUNT_OF_ENERGY, GameContext.GetInstance().GetCoin(ECoinFamily.E_CoinFamily_Energy));
            Input("click NoEndBhvr/OnBeginBtn");
            Assert.Equal(10001, GameFlow.GetInstance().GetGamePlay().OutlandInfo.OutlandID);
            Assert.False(Open<NoEnd>());

            // The level loads up to the player's join (see LevelTests), its gameplay prefab's config with it.
            SwitchCalledBack();
            Assert.True(Until(() => Object.FindObjectOfType<Pawn>() != null));
            Assert.NotNull(Object.FindObjectOfType<OutlandLevelCfg>());
        }

        [Fact]
        public void TheArenaFromThePortalListsTheOtherCharacterWhoseChallengesRunOutUntilReset()
        {
            OpenHall("bob", "Bob");
            Restart();
            OpenHall("ann", "Ann");
            Input("click GameHallBhvr/OutlandBtnMsg", "click OutlandPortalBhvr/Arena");
            Assert.True(Open<ArenaPanel>());
            ArenaBhvr arena = BehaviourLocator<ArenaPanel, ArenaBhvr>.GetInstance().GetBhvr();
            CharacterArenaData data = GameContext<CharacterArenaData>.instance;
            Assert.True(Until(() => arena.Challengers[0].PlayerName.text == "Bob"));
            Assert.Equal("2", arena.MyRank.text);
            Assert.Equal("1", arena.Challengers[0].RankNumber.text);
            Assert.False(arena.Challengers[1].gameObject.activeSelf);

            for (int chance = 5; chance > 0; chance--)
            {
                Input("click ArenaBhvr/OnChallengeClick 0");
                Assert.True(Until(() => data.RestChallengeChance == chance - 1 && GameFlow.GetInstance().GetGamePlay() != null));
                Assert.Equal(16001, GameFlow.GetInstance().GetGamePlay().OutlandInfo.OutlandID);
            }
            Input("click ArenaBhvr/OnChallengeClick 0");
            Assert.Equal(StaticText.LoadString(StaticText.TextType.ST_AttackMaxTimes), BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().GetBhvr().MessageText.text);

            Input("click ArenaBhvr/OnResetChallengeTime");
            MessageBox box = BehaviourLocator<MessageBox, MessageBoxBhvr>.GetInstance();
            box.GetBhvr().MessageRespondOneParam(new object[] { box.GetBhvr().gameObject, (int)MessageBoxBhvr.GroupKey.OnBtnClick, 0, (int)MessageBox.ButtonType.OK });
            Assert.True(Until(() => data.RestChallengeChance == 5 && data.ResetChallengeChance == 1));
        }

        /// <summary>
        /// A character who has not challenged yet has no cooldown left, and the arena shows none.
        /// </summary>
        [Fact]
        public void TheArenaShowsNoCooldownWhenNoTimeIsLeft()
        {
            OpenHall("ann", "Ann");
            Input("click GameHallBhvr/OutlandBtnMsg", "click OutlandPortalBhvr/Arena");
            Assert.True(Open<ArenaPanel>());
            ArenaBhvr arena = BehaviourLocator<ArenaPanel, ArenaBhvr>.GetInstance().GetBhvr();
            Assert.False(arena.NextChallengeTimeObj.activeSelf);
        }

        [Fact]
        public void AHuntingOutlandsEntriesResetThreeTimesADay()
        {
            OpenHall("hun", "Hun");
            BehaviourLocator<HuntingWindow, HuntingBhvr>.GetInstance().OpenWindow();
            Assert.True(Until(() => Open<HuntingWindow>()));
            Input("click HuntingBhvr/OnReset", "click HuntingBhvr/OnReset", "click HuntingBhvr/OnReset", "click HuntingBhvr/OnReset");
            Assert.True(Until(() => Refused(EErrorCode.E_ECode_OutlandRepa_DayMax)));
        }
    }
}
