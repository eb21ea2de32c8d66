using System.Reflection;
using GameAI;
using GameBase;
using Gameplay;
using UISystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// What a campaign level begun from the hall (ServerTest.Begin) offers beside its fight. The
    /// player's join stops at the worn weapon's hidden index (ItemWeapon.GetAccuracyPropertyIncludeHoles,
    /// ConstantTable.GetInt(82688)) before the level's logic starts, so each test starts from the
    /// level script's action as MapLogicSwitchCenter builds it (Action.Generate on a row of its own)
    /// or from a kill as the player's hit makes it.
    /// </summary>
    public class LevelSceneTests : ServerTest
    {
        /// <summary>
        /// The camera animation lists asked for by a second level's setup (GamePlay.SetupLevelComponents)
        /// while the first's load still runs are called back once the load is done, not before.
        /// </summary>
        [Fact]
        public void CameraAnimationListsAskedForAgainWhileLoadingWaitForTheLoad()
        {
            typeof(ResManage.CameraAnimManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            int first = 0, second = 0;
            ResManage.CameraAnimManager.Instance.LoadCameraAnimList(() => first++);
            ResManage.CameraAnimManager.Instance.LoadCameraAnimList(() => second++);
            Assert.Equal(0, second);
            Assert.True(Until(() => first == 1));
            Assert.Equal(1, second);
        }

        [Fact]
        public void TheLevelsTurretActionMountsThePlayerOnTheScenesTurret()
        {
            GamePlay play = Begin("turret1", 1001);
            Pawn pawn = Object.FindObjectOfType<Pawn>();
            Assert.True(Until(() => pawn.PlayerEntity != null));
            TurretController turret = Object.FindObjectOfType<TurretController>();
            GameBase.Action.Generate(play.GameLevel, MapLogicType.PVE, 10019002).Do();
            // The mount comes at the fade's middle (ScreenAlphaPanel.StartFade).
            Assert.True(Until(() => GameGlobals.Player.PlyOpState == PhaseKind.InTurret));
            Assert.True(turret.IsActive);
            Assert.Same(turret.transform, pawn.PlayerEntity.CachedTransform.parent);
            // Mounted, the host's view input turns the turret.
            Input("axis Mouse X 2", "wait 1");
            Assert.NotEqual(Quaternion.identity, turret.transform.localRotation);
        }

        [Fact]
        public void TheLevelsStoryActionTalksItsGroupLineByLineAndEndsInTheStoryFinishEvent()
        {
            GamePlay play = Begin("story1", 1001);
            int finished = 0;
            play.GameLevel.GetCurLevel().SimpleEventHost.RegistSimpleEvent(typeof(StoryFinishEvent), p => { finished = (int)p[0]; return true; });
            // Story group 1: the commander (left), then the soldier (right).
            GameBase.Action.Generate(play.GameLevel, MapLogicType.PVE, 10019001).Do();
            TalkBhvr talk = BehaviourLocator<TalkPanel, TalkBhvr>.GetInstance().GetBhvr();
            Assert.True(Open<TalkPanel>());
            Assert.Equal(Localization.Get("Story_1_Content"), talk.Talkers[0].WriterEffector.GetComponent<UILabel>().text);
            Assert.False(talk.Talkers[1].gameObject.activeSelf);
            Assert.True(Until(() => talk.Talkers[1].gameObject.activeSelf));
            Assert.Equal(Localization.Get("Story_2_Name"), talk.Talkers[1].Name.text);
            Assert.Equal(0, finished);
            Assert.True(Until(() => !Open<TalkPanel>()));
            Assert.Equal(1, finished);
        }

        [Fact]
        public void TheLevelsCameraFocusActionHoldsMoveAndViewUntilTheFocusEnds()
        {
            GamePlay play = Begin("focus1", 1001);
            Pawn pawn = Object.FindObjectOfType<Pawn>();
            Assert.True(Until(() => pawn.PlayerEntity != null));
            // The scene's focus point 1, ahead of the player on the right.
            CameraFocusPoint point = new GameObject("CameraFocusPoint").AddComponent<CameraFocusPoint>();
            point.Id = 1;
            point.transform.position = pawn.Position + new Vector3(10f, 0f, 10f);
            Assert.True(GameBase.PlayerController.EnableMove && GameBase.PlayerController.EnableView);
            GameBase.Action.Generate(play.GameLevel, MapLogicType.PVE, 10019003).Do();
            Assert.False(GameBase.PlayerController.EnableMove);
            Assert.False(GameBase.PlayerController.EnableView);
            // Once its FocusTime is over, the player moves and looks again.
            Assert.True(Until(() => GameBase.PlayerController.EnableMove && GameBase.PlayerController.EnableView));
        }

        [Fact]
        public void ThePlayersKillsInARowCountOnTheComboKillPanel()
        {
            GamePlay play = Begin("combo1", 1001);
            Pawn player = Object.FindObjectOfType<Pawn>();
            ComboKillBhvr combo = BehaviourLocator<ComboKillPanel, ComboKillBhvr>.GetInstance().GetBhvr();
            for (int i = 0; i < 10; i++)
            {
                Hit(Bot(play, 10201), player, 1e7f, 0f);
                Assert.True(Open<ComboKillPanel>());
                // One digit up to 9 kills, two from 10.
                Assert.Equal(i >= 9, combo.NumberCtrl.Center.gameObject.activeSelf);
            }
            Assert.True(Until(() => !Open<ComboKillPanel>()));
        }
    }
}
