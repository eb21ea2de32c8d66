using GameAI;
using GameBase;
using Gameplay;
using GamePlayAchieve;
using GamePlayTarget;
using UISystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The in-level rules, on the campaign level begun from the hall as LevelTests begins it (the
    /// atlas switches go on from their callbacks). The player's join stops at the worn weapon's hidden
    /// index (ItemWeapon.GetAccuracyPropertyIncludeHoles, ConstantTable.GetInt(82688)), before the map
    /// is marked ready, so nothing ticks the level: each test ticks the switch center or the target as
    /// GamePlay.Tick does, and sets targets and achievements as SetGamePalyTargetAction and
    /// AchieveCenter make them.
    /// </summary>
    public class LevelRuleTests : ServerTest
    {
        /// <summary>Ticks the level's switch center (timers, spawn points) each frame until done.</summary>
        static bool Ticking(GamePlay play, System.Func<bool> done)
        {
            return Until(() => { play.GameLevel.GetSwitchCenter().Tick(); return done(); });
        }

        static AIPawn[] Alive()
        {
            return System.Array.FindAll(Object.FindObjectsOfType<AIPawn>(), ai => !ai.Dead);
        }

        /// <summary>The level's enemy start point (group 1) switched on, until its first monster.</summary>
        static AIPawn FirstMonster(GamePlay play)
        {
            play.GameLevel.NpcSpawnPointHost.ActiveByGroupId(1, 0);
            Assert.True(Ticking(play, () => Alive().Length > 0));
            return Alive()[0];
        }

        [Fact]
        public void AHitLosesTheTargetsArmourShareAndACriticalHitDoublesIt()
        {
            GamePlay play = Begin("rules1", 1001);
            AIPawn spawned = null;
            GameFlow.GetEventCenter().Register<LocalGame.Event.OnSpawnAI>(ai => spawned = ai);
            AIPawn monster = FirstMonster(play);
            Pawn player = Object.FindObjectOfType<Pawn>();
            // Its load (AIPawn.OnAssetsLoaded) ends on the NPC placeholders: the model built on the skeleton.
            Assert.True(Until(() => spawned == monster));
            Assert.NotNull(monster.GetAnimEventHandler().GetComponent<Animation>());
            // npc 10201: 2500 HP, armour 50 keeps 100/150 of a hit.
            Assert.Equal(2500f, monster.Health);
            Hit(monster, player, 150f, 0f);
            Assert.Equal(2400f, monster.Health, 2);
            Hit(monster, player, 150f, 1f);
            Assert.Equal(2200f, monster.Health, 2);
            Hit(monster, player, 1e6f, 0f);
            Assert.True(monster.Dead);
            // The level's HUD (UIManager.SwitchPVEDesktop) shows the player's HP: no armour worn, 50.
            HPBhvr hud = BehaviourLocator<HPWindow, HPBhvr>.GetInstance().GetBhvr();
            Assert.True(Until(() => hud.HPText.text == "50/50"));
            Assert.Equal(1f, hud.HPProgressBar.value);
        }

        [Fact]
        public void AMonsterFromAPointWithAShareOfItsHpKeepsThatShareOnceLoaded()
        {
            GamePlay play = Begin("rules10", 1001);
            AIPawn spawned = null;
            GameFlow.GetEventCenter().Register<LocalGame.Event.OnSpawnAI>(ai => spawned = ai);
            // npc 10201 (2500 HP) from a point that spawns it at half its HP; its load ends with
            // the spawn event.
            NpcSpawnPoint point = new NpcSpawnPoint();
            point.NpcId = 10201;
            point.HPpercent = 0.5f;
            AIPawn monster = AIPawn.CreateBot(new NpcSpawnData(point), play.GameLevel);
            Assert.True(Until(() => spawned == monster));
            Assert.Equal(1250f, monster.Health);
        }

        [Fact]
        public void ASpawnPointWaitsItsDelayAndSpawnsOneMonsterAtATimeUpToItsCount()
        {
            GamePlay play = Begin("rules2", 1001);
            Pawn player = Object.FindObjectOfType<Pawn>();
            float start = Time.realtimeSinceStartup;
            FirstMonster(play);
            // The host's start point: 1 s delay (real time), 1 s apart, three in all.
            Assert.InRange(Time.realtimeSinceStartup - start, 0.99f, 1.5f);
            start = Time.time;
            for (int spawned = 1; spawned < 3; spawned++)
            {
                // None more while one lives.
                Ticking(play, () => Time.time - start > spawned * 3f);
                Assert.Single(Alive());
                Hit(Alive()[0], player, 1e6f, 0f);
                Assert.True(Ticking(play, () => Alive().Length == 1));
            }
            Hit(Alive()[0], player, 1e6f, 0f);
            float last = Time.time;
            Ticking(play, () => Time.time - last > 5f);
            Assert.Empty(Alive());
        }

        [Fact]
        public void ABossTargetSucceedsOnItsBossKillAndATimedKillTargetFailsWhenTimeIsUp()
        {
            GamePlay play = Begin("rules3", 1001);
            Pawn player = Object.FindObjectOfType<Pawn>();
            TaskFinishBhvr banner = BehaviourLocator<TaskFinishView, TaskFinishBhvr>.GetInstance().GetBhvr();
            // Kill boss 10301 within 300 s.
            play.SetTarget(BaseTarget.Generate(184549377));
            AIPawn boss = Bot(play, 10301);
            // The HUD's boss bar, opened by the target's start, follows the boss it marked.
            BossHpBhvr bar = BehaviourLocator<BossHpPanel, BossHpBhvr>.GetInstance().GetBhvr();
            Assert.True(Until(() => bar.NameLabel.text == boss.NickName));
            Hit(boss, player, boss.MaxHealth / 4f, 0f);
            Assert.True(Until(() => bar.ProgressBar1.value < 1f));
            Hit(boss, player, 1e7f, 0f);
            Assert.True(Until(() => !Open<BossHpPanel>()));
            play.Killing(AttackerType.LocalPlayer, player, boss, 1, true, Vector3.forward, HitBoxPos.Body, 0, 0, 0);
            Assert.IsType<NullTarget>(play.CurTarget);
            Assert.True(banner.SuccessObj.activeSelf);

            // 20 kills within 1 s (a row of this test's own), failing at time-up.
            play.SetTarget(BaseTarget.Generate(167772162));
            BaseTarget timed = play.CurTarget;
            Assert.True(Until(() => { timed.Tick(); return play.CurTarget != timed; }));
            Assert.True(banner.FailObj.activeSelf);
        }

        [Fact]
        public void ABattleNpcFinishesOnceThePlayerHasStayedInItsZoneForItsStayTime()
        {
            GamePlay play = Begin("rules9", 1001);
            Pawn player = Object.FindObjectOfType<Pawn>();
            // A scene's battle NPC with its three state objects and its zone, joined as BattleTarget
            // joins the NPCs it picks.
            BattleNPC npc = new GameObject("BattleNPC").AddComponent<BattleNPC>();
            npc.NpcStateAnim = new[] { new GameObject("State0"), new GameObject("State1"), new GameObject("State2") };
            npc.Zone = new GameObject("Zone").AddComponent<ZoneTriger>();
            npc.StayTime = 1f;
            BattleNPC finished = null;
            npc.FinishCallBack = param => finished = param;
            npc.SetEnable(true);
            // Its Start shows the first state only.
            Assert.True(Until(() => !npc.NpcStateAnim[1].activeSelf));
            // The player walks into the zone, as the physics reports it.
            npc.Zone.OnTriggerEnter(player.GetComponent<CharacterController>());
            Assert.True(Until(() => finished == npc));
            Assert.False(npc.IsEnabled);
            Assert.True(npc.NpcStateAnim[2].activeSelf);
        }

        [Fact]
        public void AKillTargetCountsEveryKillUntilItsCountAndThenSucceeds()
        {
            GamePlay play = Begin("rules6", 1001);
            Pawn player = Object.FindObjectOfType<Pawn>();
            // Kill 30 monsters (npc 10201), each lethal hit heard by GamePlay.HandleKilling.
            play.SetTarget(BaseTarget.Generate(33554433));
            BaseTarget kill = play.CurTarget;
            for (int i = 1; i <= 30; i++)
            {
                Assert.Same(kill, play.CurTarget);
                Hit(Bot(play, 10201), player, 1e7f, 0f);
            }
            Assert.NotSame(kill, play.CurTarget);
        }

        [Fact]
        public void KillingTheLevelsWaveToItsLastMeetsItsKillTargetAndSettlesTheLevelWon()
        {
            GamePlay play = Begin("rules8", 1002);
            // The start point as in the next test: pve_cfg row 1002 sets the kill target (30), switches
            // on the enemy start point and begins the first wave (NpcStepList: 32 at the host's
            // zone), whose event settles the level once that wave is all dead. The settlement's
            // report then stops at the batched kills (see LevelEndTests' kill test, key 20736).
            play.GameLevel.GetSwitchCenter().PVELoadLogic(1002, 1002);
            BaseTarget kill = play.CurTarget;
            Pawn player = Object.FindObjectOfType<Pawn>();
            Assert.True(Ticking(play, () =>
            {
                foreach (AIPawn monster in Alive())
                {
                    Assert.False(GamePlaySettler.Instance.IsOver);
                    Hit(monster, player, 1e7f, 0f);
                }
                return GamePlaySettler.Instance.IsOver;
            }));
            Assert.True(GamePlaySettler.Instance.IsSucceed);
            Assert.NotSame(kill, play.CurTarget);
            Assert.True(BehaviourLocator<TaskFinishView, TaskFinishBhvr>.GetInstance().GetBhvr().SuccessObj.activeSelf);
        }

        [Fact]
        public void TheLevelsLogicRowSetsItsKillTargetAndSwitchesOnItsEnemyStartPoint()
        {
            GamePlay play = Begin("rules7", 1001);
            // The start point: StartLevelLogic's first line, after the join's stop (pve_cfg row 1001).
            play.GameLevel.GetSwitchCenter().PVELoadLogic(1001, 1001);
            Assert.IsType<KillTarget>(play.CurTarget);
            Assert.Equal(33554433, play.CurTarget.TargetId);
            Assert.True(Ticking(play, () => Alive().Length > 0));
            // The endless outland's row (10001), its mode set as SetupOutland sets it:
            // SetEndlessTargetAction sets the round's kill target (Pramater2).
            BaseTarget campaign = play.CurTarget;
            play.OutlandInfo.SetOutlandID(10001);
            play.GameLevel.GetSwitchCenter().PVELoadLogic(10001, 10001);
            Assert.NotSame(campaign, play.CurTarget);
            Assert.Equal(33554433, play.CurTarget.TargetId);
        }

        [Fact]
        public void AnInTimeStarIsWonAtASucceedingSettleAndAnUnhurtOneLostByAHitOnThePlayer()
        {
            GamePlay play = Begin("rules4", 1001);
            Pawn player = Object.FindObjectOfType<Pawn>();
            AIPawn monster = FirstMonster(play);
            // As AchieveCenter makes a level's three stars from its outland row.
            BaseAchieve inTime = BaseAchieve.Generate(play, 4097, AchievePos.First);
            BaseAchieve unhurt = BaseAchieve.Generate(play, 20481, AchievePos.Second);
            inTime.Start();
            unhurt.Start();
            GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnKilling>(AttackerType.melee, monster, player, 1, false, Vector3.forward, HitBoxPos.Body, 0, 0, 0L);
            Assert.True(unhurt.Failed);
            Assert.False(inTime.Achieved);
            inTime.Finish(BaseAchieve.AchieveFinishType.GamePlaySettle);
            Assert.True(inTime.Achieved);
        }

        [Fact]
        public void ADeadPlayerIsOfferedAReviveWithTimeStoppedAndARevivePlaysOn()
        {
            GamePlay play = Begin("rules5", 1001);
            Pawn player = Object.FindObjectOfType<Pawn>();
            float died = Time.time;
            play.OnPawnDead(player);
            bool offered = Until(() => Open<RevivePanel>());
            float offeredAfter = Time.time - died, scaleWhileOffered = Time.timeScale;
            Input("click ReviveBhvr/OnRevive");
            Assert.True(offered);
            Assert.True(offeredAfter >= 3f);
            Assert.Equal(0f, scaleWhileOffered);
            Assert.False(Open<RevivePanel>());
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
