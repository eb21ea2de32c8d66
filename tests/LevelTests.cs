using System.Reflection;
using GameBase;
using Gameplay;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A campaign level begun as a mode screen begins it (GameFlow.GoToNextBattle with the init
    /// param), from the hall opened on a character logged in through the server stand-in. A level
    /// switch stops in AtlasSwitcher (the hall's at LoadBaseAtlases, a level's at
    /// LoadSecondaryAtlases, both index AtlasManager by hidden atlas types), so each switch goes on
    /// from where its callback would: the scene loaded as LevelLoader loads it, which raises the
    /// map-load event. The level stops in the player's join: Pawn.LoadPawnWeaponsFromDB builds the
    /// worn start weapon (ItemGenerator.GenerateOneWeapon), whose ItemWeapon.LoadStaticData reads the
    /// equip row's AccuracyPropertyDelta at the hidden index ConstantTable.GetInt(82688) in
    /// GetAccuracyPropertyIncludeHoles; the test goes to the pawn's data loaded before its weapons.
    /// </summary>
    public class LevelTests : ServerTest
    {
        static readonly FieldInfo s_Pending = typeof(LevelLoader).GetField("mLevelToSwitch", BindingFlags.NonPublic | BindingFlags.Instance);

        [Fact]
        public void ACampaignLevelBegunFromTheHallLoadsItsMapAndJoinsThePlayer()
        {
            OpenHall("level1", "Lev");
            Assert.Equal(LevelType.Hall, SwitchCalledBack().Type);

            GamePlayInitParam param = new GamePlayInitParam();
            param.OutlandId = 1001;
            param.MainCid = GameContext.GetInstance().Cid;
            GameFlow.GoToNextBattle(param);
            GamePlay play = GameFlow.GetInstance().GetGamePlay();
            Assert.Equal("harbor", play.LevelMap);
            Assert.Equal(new LevelInfo(LevelType.Formal, "harbor"), (LevelInfo)s_Pending.GetValue(LevelLoader.Instance));

            SwitchCalledBack();
            // LoadMapFinish: the gameplay prefab's config, then the ticket's player joins with a pawn.
            Assert.True(Until(() => Object.FindObjectOfType<Pawn>() != null));
            Assert.NotNull(Object.FindObjectOfType<OutlandLevelCfg>());
            Pawn pawn = Object.FindObjectOfType<Pawn>();
            Assert.Equal(GameContext.GetInstance().Cid, ((PlayerController)pawn.Owner).Cid);
            // LoadPawnDataFromDB: the character's data, read up to its weapons.
            Assert.Equal("Lev", pawn.NickNameValue);
        }

        /// <summary>
        /// The same level's player, past the join's stop: its body model, loading since before the
        /// weapons, makes its entity (PawnBodyShape calls AnimFinish) with the PlayerModule that
        /// reads the input and is GameGlobals.Player. The pawn starts dead (LoadPawnDataFromDB's
        /// isDead from the hidden ConstantTable.GetInt(69319)), so PlayerModule.viewProcess writes
        /// no move into the entity's state that PlayerController.UpdateMovement reads.
        /// </summary>
        [Fact]
        public void TheHostsAxesAndFireKeyReachTheMainPlayersModuleAndStopAtItsDeadEntity()
        {
            Begin("level2", 1001);
            Pawn pawn = Object.FindObjectOfType<Pawn>();
            Assert.True(Until(() => pawn.PlayerEntity != null));
            Assert.Same(pawn.PlayerEntity.PlyMdl, GameGlobals.Player);

            Input("axis Horizontal 1", "axis Mouse X 2", "key Mouse0 down", "wait 2");
            InputResponder.InputHandler handler = GameGlobals.Player.InputResponser.GetInputHandler();
            Assert.Equal(pawn.transform.right, handler.Move.GetDirection());
            Assert.Equal(1f, handler.Move.GetSpeed());
            Assert.Equal(2f, handler.View.DeltaX);
            Assert.True(handler.FireDown);
            Assert.True(pawn.Dead);
            Assert.Equal(Vector3.zero, pawn.PlayerEntity.Behavior.ViewState.MoveVelocity);
        }

        /// <summary>
        /// The HUD's friend button, in the same level: a friend (asked and accepted as the friend
        /// screens' rows ask it) comes at the level's friend point with its worn start weapon. Its
        /// load stops at AIassistantPlayer.InitializeAnimation, which indexes its weapon bones by
        /// the hidden ConstantTable.GetInt(39090).
        /// </summary>
        [Fact]
        public void TheHudsFriendButtonCallsAFriendOnceToTheLevelsFriendPointWithItsWeapon()
        {
            OpenHall("helper", "helper");
            uint helper = GameContext.GetInstance().Cid;
            Restart();
            OpenHall("caller", "caller");
            uint caller = GameContext.GetInstance().Cid;
            ChatRequester.RequestRequestFriend(null, helper);
            Assert.True(Until(() => GameContext<FriendData>.instance.Requested.Contains(helper)));
            Restart();
            OpenHall("helper", "helper");
            ChatRequester.RequestOperatFriend(caller, 0);
            Assert.True(Until(() => GameContext<FriendData>.instance.Friends.ContainsKey(caller)));
            Restart();

            Begin("caller", 1001);
            Input("click HPBhvr/OnFriendBtnClick");
            Assert.True(Until(() => Object.FindObjectOfType<GameAI.AIassistantPlayer>() != null));
            GameAI.AIassistantPlayer friend = Object.FindObjectOfType<GameAI.AIassistantPlayer>();
            Assert.Equal(helper, friend.CID);
            // The start's first weapon, ulid 120113.
            Assert.Equal(12011u, friend.WeaponUniqueID);
            Assert.Equal(Object.FindObjectOfType<FriendAiPos>().transform.position, friend.transform.position);
            Input("click HPBhvr/OnFriendBtnClick", "wait 5");
            Assert.Single(Object.FindObjectsOfType<GameAI.AIassistantPlayer>());
        }
    }
}
