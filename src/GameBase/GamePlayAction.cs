/*
 * Defines the level-script actions that events run. Each Action subclass reads its settings in
 * LoadStaticData from the CSV row keyed by mActionId, in columns Pramater1 to Pramater3. It then
 * performs one effect on the running game in Do, and every Do starts with base.Do. Most actions
 * reach the game through the GamePlay.Instance singleton, the level from GameLevel, or a scene
 * search for a component, and they return when that object is missing; a few log an error. Several
 * actions do nothing while the outland info says the guide is skipped, and some inject the event
 * that would have followed instead. The endless-mode actions choose kill targets from the round
 * counter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Gameplay;

namespace GameBase
{
    /// <summary>
    /// 加载下一个主线步骤
    /// </summary>
    public class OutlandLoadNextStepAction : Action
    {
        public OutlandLoadNextStepAction()
            : base()
        {

        }
        public override void Do()
        {
            base.Do();
            if (GamePlay.Instance != null)
            {
                GamePlay.Instance.LoadNextStep();
            }
        }
    }

    /// <summary>
    /// Npc点暂停
    /// </summary>
    public class PauseSpawnPointAction : Action
    {
        public int mStartGroupId = 0;

        public PauseSpawnPointAction()
            : base()
        {
        }

        public override void LoadStaticData(CSVTable t)
        {

            mStartGroupId = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
        }

        public override void Do()
        {
            base.Do();
            // A group id of 0 pauses whichever spawn step is current. Any other value pauses only
            // that group.
            if (mStartGroupId == 0)
            {
                GameLevel.GetCurLevel().NpcSpawnPointHost.PauseCurrentStep();
            }
            else
            {
                GameLevel.GetCurLevel().NpcSpawnPointHost.PauseByGroupId(mStartGroupId);
            }

        }
    }
    public class AddBuffToAllLivePlayersAction : Action
    {
        public int mBuffId = 0;

        public AddBuffToAllLivePlayersAction()
            : base()
        {
        }

        public override void LoadStaticData(CSVTable t)
        {

            mBuffId = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
        }

        public override void Do()
        {
            base.Do();
        }
    }

    /// <summary>
    /// 杀死所有存活的坦克类敌人
    /// </summary>
    public class KillAllEnemyAIAction : Action
    {
        public KillAllEnemyAIAction()
            : base()
        {
        }

        public override void LoadStaticData(CSVTable t)
        {
        }

        public override void Do()
        {
            base.Do();
            // Leaves without killing anything when no current level is available. Only enemies of
            // attacker type Badman are killed.
            if (GameLevel == null || GameLevel.GetCurLevel() == null)
            {
                return;
            }
            if (GamePlay.Instance != null)
            {
                GamePlay.Instance.KillAllEnemyAIByAttackerType(AttackerType.Badman);
            }
        }
    }

    /// <summary>
    /// 设置防御NpcTid
    /// </summary>
    public class SetDefenceNpcTidAction : Action
    {
        private int mDefenceId;

        public SetDefenceNpcTidAction()
            : base()
        {
        }

        public override void LoadStaticData(CSVTable t)
        {
            mDefenceId = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
        }

        public override void Do()
        {
            base.Do();
        }
    }

    /// <summary>
    /// 自动降落车移动
    /// </summary>
    public class TramVehicleMoveAction : Action
    {
        private int mVehicleNpcId;

        public TramVehicleMoveAction()
        {
           
        }

        public override void LoadStaticData(CSVTable t)
        {
            mVehicleNpcId = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
        }

        public override void Do()
        {
            base.Do();
        }

    }

    
    public class TramVehicleStopAction : Action
    {
        private int mVehicleNpcId;

        public TramVehicleStopAction()
        {
           
        }

        public override void LoadStaticData(CSVTable t)
        {
            mVehicleNpcId = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
        }

        public override void Do()
        {
            base.Do();
        }
    }
    
    /// <summary>
    /// 激活场景特效
    /// </summary>
    public class ActiveSceneEffectAction : Action
    {
        public int mId = 0;
        public int mGroupId = 0;

        public ActiveSceneEffectAction()
            : base()
        {
        }

        public override void LoadStaticData(CSVTable t)
        {
            mId = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
            mGroupId = CastUtil.ParseInt(t[mActionId]["Pramater2"]);
        }

        public override void Do()
        {
            base.Do();
        }
    }

    /// <summary>
    /// 快速完成计时器
    /// </summary>
    public class TimerSpeedToEndAction : Action
    {
        public int mTimerId = 0;

        public TimerSpeedToEndAction()
            : base()
        { }

        public override void LoadStaticData(CSVTable t)
        {
            mTimerId = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
        }

        public override void Do()
        {
            base.Do();
            // Looks the timer up in the current level's timer host by the id from Pramater1. A
            // missing timer is ignored.
            Timer timer = GameLevel.GetCurLevel().TimerHost.GetTimer(mTimerId);
            if (timer != null)
            {
                timer.SpeedToEnd();
            }
        }
    }

    /// <summary>
    /// 设置核心防守点状态
    /// </summary>
    public class SetGamePalyTargetAction : Action
    {
        private int mTargetId = 0;

        public SetGamePalyTargetAction()
            : base()
        {
        }

        public override void LoadStaticData(CSVTable t)
        {
            mTargetId = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
            
        }

        public override void Do()
        {
            base.Do();
            GamePlay game = GameLevel.GetGamePlay();
            if (game != null)
            {
                // A new target object is built from the id in Pramater1 each time the action runs,
                // and it replaces the game's current target.
                GamePlayTarget.BaseTarget target = GamePlayTarget.BaseTarget.Generate(mTargetId);
                game.SetTarget(target);
            }
        }
    }

    /// <summary>
    /// 激活可破坏物体
    /// </summary>
    public class ActiveWormAction : Action
    {
        public int mRandomCount = 0;

        public ActiveWormAction()
            : base()
        { }

        public override void LoadStaticData(CSVTable t)
        {
            mRandomCount = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
        }

        public override void Do()
        {
            base.Do();
            // Uses the first AttackalbeObjActivator that Unity finds in the scene. Without one it
            // logs an error and stops. Pramater1 gives the count passed to ActiveByCount.
            AttackalbeObjActivator a = UnityEngine.Object.FindObjectOfType(typeof(AttackalbeObjActivator)) as AttackalbeObjActivator;
            if (a == null)
            {
                Debug.LogError("ERROR DESTRUCTOR");
                return;
            }
            a.ActiveByCount(mRandomCount);
        }
    }

    /// <summary>
    /// 进入练习状态
    /// </summary>
    public class EnterTrainingStateAction : Action
    {
        public int mState;
        public EnterTrainingStateAction()
            : base()
        {
        }

        public override void LoadStaticData(CSVTable t)
        {
            mState = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
        }

        public override void Do()
        {
            base.Do();
            if (GamePlay.Instance != null)
            {
                // When the guide is skipped, the training state is not entered. Instead the finish
                // event for that state is injected at once, so whatever waits on it carries on as
                // if the training had been done.
                if (GamePlay.Instance.OutlandInfo.IsSkipGuide)
                {
                    GameLevel.GetCurLevel().SimpleEventHost.InjectSimpleEvent<TraningStateFinishEvent>(new object[] { (ETrainState)mState });
                    return;
                }
                if (GamePlay.Instance.TrainStateMachine != null)
                {
                    // State 0 is never entered from here. Leaving training goes through
                    // ExitCurTrainingStateAction instead.
                    if (mState != 0)
                    {
                        bool re = GamePlay.Instance.TrainStateMachine.IntoState((ETrainState)mState);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 退出当前练习状态
    /// 进入默认的无练习状态
    /// </summary>
    public class ExitCurTrainingStateAction : Action
    {
        public ExitCurTrainingStateAction()
            : base()
        {
        }

        public override void Do()
        {
            base.Do();
            if (GamePlay.Instance != null)
            {
                if (GamePlay.Instance.TrainStateMachine != null)
                {
                    // Leaving training is done by entering ETrainState.None through the same state
                    // machine call that enters the other states.
                    bool re = GamePlay.Instance.TrainStateMachine.IntoState(ETrainState.None);
                }
            }
        }
    }

    /// <summary>
    /// 设置摄像机焦点
    /// </summary>
    public class SetCameraFocusPointAction : Action
    {
        public int mId = 0;

        public SetCameraFocusPointAction()
            : base()
        { }

        public override void LoadStaticData(CSVTable t)
        {
            mId = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
        }

        public override void Do()
        {
            base.Do();
            GamePlay curLevel = GamePlay.Instance;
            if (curLevel != null)
            {
                // Camera focus is skipped together with the guide, so nothing happens when the
                // guide is skipped.
                if (curLevel.OutlandInfo.IsSkipGuide)
                {
                    return;
                }
            }

            CameraFocusPoint[] cameraPoints = UnityEngine.Object.FindObjectsOfType(typeof(CameraFocusPoint)) as CameraFocusPoint[];
            if (cameraPoints != null)
            {
                // Only the first focus point with a matching Id is used, because the loop returns
                // right after it.
                foreach (CameraFocusPoint cf in cameraPoints)
                {
                    if (cf != null && cf.Id == mId)
                    {
                        cf.LookAtMe();
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 播放NpcAnim
    /// </summary>
    public class PlayNpcAnimAction : Action
    {
        public int mId = 0;
        public int mIndex = 0;
        public PlayNpcAnimAction()
            : base()
        { }

        public override void LoadStaticData(CSVTable t)
        {
            mId = CastUtil.ParseInt(t[mActionId]["Pramater1"]); ;
            // The animation index is always 0; only the object Id comes from the table.
            mIndex = 0;
        }

        public override void Do()
        {
            base.Do();
            AnimObject[] animObjects = UnityEngine.Object.FindObjectsOfType(typeof(AnimObject)) as AnimObject[];
            if (animObjects != null)
            {
                foreach (AnimObject ani in animObjects)
                {
                    if (ani != null && ani.Id == mId)
                    {
                        ani.PlayAnim(mIndex);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 关闭挡路的障碍物
    /// </summary>
    public class DisableTrainingObstacleAction : Action
    {
        public DisableTrainingObstacleAction()
            : base()
        {
        }

        public override void Do()
        {
            base.Do();
            // The obstacle is found by its scene object name, so renaming that object in the scene
            // stops this action from finding it. Only the colliders under its Destroyable are
            // disabled, and the object itself stays active.
            UnityEngine.GameObject target = UnityEngine.GameObject.Find("trancain_CatwalkP1_boom_07");
            if (target != null)
            {
                Destroyable d = target.GetComponentInChildren<Destroyable>();
                if (d != null)
                {
                    UnityEngine.Collider[] colliders = d.GetComponentsInChildren<UnityEngine.Collider>();
                    foreach (UnityEngine.Collider c in colliders)
                    {
                        if (c != null)
                        {
                            c.enabled = false;
                        }
                    }
                }
            }

        }
    }

    public class ChangeNavDoorStateAction : Action
    {
        public int mDoorId;
        public int mChangeToState;
        public ChangeNavDoorStateAction()
            : base()
        {
        }

        public override void LoadStaticData(CSVTable t)
        {
            mDoorId = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
            mChangeToState = CastUtil.ParseInt(t[mActionId]["Pramater2"]);
        }

        public override void Do()
        {
            base.Do();
            NavDoor door = NavDoor.GetNavDoor(mDoorId);
            if (door != null)
            {
                // Pramater2 is cast straight to NavDoor.NavDoorState, so the table must hold that
                // enum's numeric value.
                door.GotoDoorState((NavDoor.NavDoorState)mChangeToState);
            }
        }
    }

    public class GotoTurretAction : Action
    {
        public GotoTurretAction()
            : base()
        {
        }

        public override void Do()
        {
            base.Do();
            // Enters the first TurretController found in the scene. Without one, an error is
            // logged.
            TurretController controller = UnityEngine.Object.FindObjectOfType(typeof(TurretController)) as TurretController;

            if (controller != null)
            {
                controller.Enter();
            }
            else
            {
                Debug.LogError("Error Turret Action");
            }
        }
    }

    public class GotoScopeRifleAction : Action
    {
        public GotoScopeRifleAction()
            : base()
        {
        }

        public override void Do()
        {
            base.Do();
        }
    }

    /// <summary>
    /// 激活、或者停止传送点
    /// </summary>
    public class ActiveSpawnPoint : Action
    {
        private bool mIsActive;
        public ActiveSpawnPoint()
            : base()
        { }

        public override void LoadStaticData(CSVTable t)
        {
            // A Pramater1 of 0 opens the transfer point, and any other value closes it.
            mIsActive = CastUtil.ParseInt(t[mActionId]["Pramater1"]) == 0;
        }

        public override void Do()
        {
            base.Do();
            GamePlay game = GameFlow.GetLevelData().GetGamePlay();
            if (game != null)
            {
                game.OutlandInfo.SetTransferOpen(mIsActive);
            }
        }
    }

    /// <summary>
    /// 显示故事
    /// </summary>
    public class ShowStoryAction : Action
    {
        private int mGroupId;
        public ShowStoryAction()
            : base()
        { }

        public override void LoadStaticData(CSVTable t)
        {
            mGroupId = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
        }

        public override void Do()
        {
			base.Do();
            
            GamePlay curLevel = GamePlay.Instance;
            if (curLevel != null)
            {
                if (curLevel.OutlandInfo.IsSkipGuide)
                {
                    // With the guide skipped, StoryFinishEvent is injected with the group id, so
                    // listeners go on without the talk panel ever opening.
                    GameLevel.GetCurLevel().SimpleEventHost.InjectSimpleEvent<StoryFinishEvent>(new object[] { mGroupId });
                    return;
                }
            }

            // Group ids of 0 or below show nothing.
            if (mGroupId > 0)
            {
                BehaviourLocator<TalkPanel, UISystem.TalkBhvr>.GetInstance().ShowTalkPopUI(mGroupId, null);
            }
        }
    }
    public class PlaySceneCameraAnimAction : Action
    {
        private bool mIsLoop;
        private int mIndex = -1;
        public PlaySceneCameraAnimAction()
            : base()
        { }

        public override void LoadStaticData(CSVTable t)
        {
            mIndex = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
            // Only a value of 1 in Pramater2 makes the camera animation loop.
            mIsLoop = (CastUtil.ParseInt(t[mActionId]["Pramater2"]) == 1);
        }

        public override void Do()
        {
            base.Do();
            // A negative index leaves the camera alone. Because mIndex starts at -1, the check
            // also covers an action whose data was never loaded.
            if (mIndex >= 0)
            {
                if (GameFlow.GetLevelData() != null)
                {
                    GameFlow.GetLevelData().GetGamePlay().CameraController.PlayCameraAnim(mIndex, mIsLoop);
                }
            }
        }
    }

    /// <summary>
    /// 炮台移动
    /// </summary>
    public class TurretMoveAction : Action
    {
        public TurretMoveAction()
            : base()
        {
        }

        public override void Do()
        {
            base.Do();
            // Starts moving the first TrackController found in the scene. The error text is the
            // same one GotoTurretAction logs.
            TrackController controller = UnityEngine.Object.FindObjectOfType(typeof(TrackController)) as TrackController;

            if (controller != null)
            {
                controller.StartMove();
            }
            else
            {
                Debug.LogError("Error Turret Action");
            }
        }
    }

    public class SetEndlessTargetAction : Action
    {
        private int killBossTargetId;//击杀boss
        private int killTargetId;//击杀怪物

        public SetEndlessTargetAction()
            : base()
        { }

        public override void LoadStaticData(CSVTable t)
        {
            base.LoadStaticData(t);

            killBossTargetId = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
            killTargetId = CastUtil.ParseInt(t[mActionId]["Pramater2"]);
        }

        /// <summary>
        /// Builds the action without an owning event. The id is the outland type's numeric value
        /// times 100 plus 1, so a type whose value is 3 reads row 301 of LogicAction.csv.
        /// GamePlay.Instance is read here without a check, so it must exist.
        /// </summary>
        public static SetEndlessTargetAction GenerateAction()
        {
            SetEndlessTargetAction action = new SetEndlessTargetAction();
            action.mLevel = GameFlow.GetLevelData();
            action.mActionId = (int)GamePlay.Instance.OutlandInfo.OutlandType * 100 + 1;
            action.mActionType = ActionType.SetEndlessTarget;

            CSVTable t = CSVTableBundle.Load("GamePlay/LogicAction.csv");

            action.LoadStaticData(t);

            return action;
        }

        public override void Do()
        {
            base.Do();
            GamePlay party = GamePlay.Instance;
            if (party != null)
            {
                // Only the Unlimit outland type sets endless targets; for any other type nothing
                // happens.
                if (party.OutlandInfo.OutlandType == EOutlandType.Unlimit)
                {
                    // The round being set up is the counter plus one. Rounds divisible by 15 or 20
                    // (15, 20, 30, 40, 45, 60) get the boss target. Other multiples of 10 (10, 50,
                    // 70) get a random kill target. All remaining rounds get the normal kill
                    // target, and each branch then loads the next step.
                    int roundCount = SecureInt.GetValue(party.RoundCounter) + 1;//轮数
                    if (roundCount % 15 == 0 || roundCount % 20 == 0)
                    { //设置击杀Boss
                        party.SetTarget(GamePlayTarget.BaseTarget.Generate(this.killBossTargetId));

                        GamePlay.Instance.LoadNextStep();
                    }
                    else if (roundCount % 10 == 0)
                    {//随机设置击杀怪物
                        int tid = NPCStepUnlimitedBonusCsv.Instance.RandTargetId();

                        // The random target id is stored on the level's spawn point host as well
                        // as being turned into the game's target.
                        GameFlow.GetLevelData().GetCurLevel().NpcSpawnPointHost.RandomTargetId = tid;

                        GamePlay.Instance.SetTarget(GamePlayTarget.BaseTarget.Generate(tid));

                        GamePlay.Instance.LoadNextStep();
                    }
                    else
                    {
                        party.SetTarget(GamePlayTarget.BaseTarget.Generate(this.killTargetId));

                        GamePlay.Instance.LoadNextStep();
                    }
                }
            }

        }
    }

    public class SwitchNullWeaponAction : Action
    {
        private int mSelectSeq;

        public SwitchNullWeaponAction()
            : base()
        {
        }

        public override void LoadStaticData(CSVTable t)
        {
            mSelectSeq = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
        }

        public override void Do()
        {
            base.Do();
            GamePlay curLevel = GamePlay.Instance;
            if (curLevel != null)
            {
                if (curLevel.OutlandInfo.IsSkipGuide)
                {
                    return;
                }
            }
            Pawn pawn = Shortcut.GetMainChar() as Pawn;
            if (pawn != null)
            {
                // A Pramater1 of 0 switches to no weapon. A value n selects weapon slot n-1, so 1
                // is the first slot.
                if (mSelectSeq == 0)
                {
                    pawn.SwitchNullWeapon();
                }
                else
                {
                    pawn.SwitchWeapon(mSelectSeq - 1);
                }

            }
        }
    }

    public class SetMonsterCanAttackPlayerAction : Action
    {
        //怪物是否可以攻击玩家
        private bool mCanAttack;

        public SetMonsterCanAttackPlayerAction()
            : base()
        {
        }

        public override void LoadStaticData(CSVTable t)
        {
            // Only a value of 1 lets monsters attack the player; any other value forbids it.
            mCanAttack = CastUtil.ParseInt(t[mActionId]["Pramater1"]) == 1;
        }

        public override void Do()
        {
            base.Do();
            if (GamePlay.Instance != null)
            {
                GamePlay.Instance.OutlandInfo.SetMonsterCanAttackPlayer(mCanAttack);
            }
        }
    }

    public class SpawnEnemyPalyerAction : Action
    {
        public SpawnEnemyPalyerAction()
            : base()
        {
        }

        public override void Do()
        {
            base.Do();
            if (GamePlay.Instance != null)
            {
                GamePlay.Instance.CreateEnemyPlayer();
            }
        }
    }
    
    public class ActiveBaitsAreaAction : Action
    {
        private bool m_ActiveArea = false;

        public ActiveBaitsAreaAction()
            : base()
        {
        }

        public override void LoadStaticData(CSVTable t)
        {
            m_ActiveArea = CastUtil.ParseInt(t[mActionId]["Pramater1"]) == 1;
        }

        public override void Do()
        {
            base.Do();
            // GamePlay.Instance is read without a null check here. Outside the Unlimit type the
            // bait areas are left untouched.
            if (GamePlay.Instance.OutlandInfo.OutlandType != EOutlandType.Unlimit)
            {
                return;
            }

            // Resources.FindObjectsOfTypeAll also returns inactive objects, which is what lets
            // areas switched off in an earlier round be switched on again.
            BaitArea[] baits = UnityEngine.Resources.FindObjectsOfTypeAll(typeof(BaitArea)) as BaitArea[];
            foreach(BaitArea area in baits)
            {
                // Areas are active only when the round counter is a multiple of 15, including 0.
                // Unlike in SetEndlessTargetAction, the counter is used here without adding one.
                area.gameObject.SetActive(SecureInt.GetValue(GamePlay.Instance.RoundCounter) % 15 == 0);
            }

        }
    }

    public class PrepareUnlimitModeAction : Action
    {
        public PrepareUnlimitModeAction()
            : base()
        {
        }

        public override void Do()
        {
            base.Do();
            if (GamePlay.Instance.OutlandInfo.OutlandType != EOutlandType.Unlimit)
            {
                return;
            }


            var player = PlayerController.TheController.MainPawn;
            // The PT_PLAYED_UNLIMIT_ANIM tag decides the path. When the tag is above 0, the
            // endless target is set at once through a freshly generated SetEndlessTargetAction.
            // Otherwise BeginUnlimitEvent is injected instead.
            bool played = player.GetTag(Pawn.PawnTag.PT_PLAYED_UNLIMIT_ANIM) > 0;
            if (played)
            {
                SetEndlessTargetAction act = SetEndlessTargetAction.GenerateAction();
                act.Do();
            }
            else
            {
                GameLevel.GetCurLevel().SimpleEventHost.InjectSimpleEvent<BeginUnlimitEvent>(new object[] { });
            }
        }
    }

    public class PlayLevelAudioAction : Action
    {
        int m_Index = 0;

        public PlayLevelAudioAction()
            : base()
        {
        }

        public override void LoadStaticData(CSVTable t)
        {
            m_Index = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
        }

        public override void Do()
        {
            base.Do();
            // Nothing plays when there is no GamePlay, no audio array, or an index at or past the
            // array's end.
            if(GamePlay.Instance == null || 
                GamePlay.Instance.OutlandInfo.OutlandPlayAudio == null ||
                (GamePlay.Instance.OutlandInfo.OutlandPlayAudio.Length <= m_Index))
            {
                return;
            }
            if (GamePlay.Instance.GAudio == null)
            {
                return;
            }
            GamePlay.Instance.GAudio.PlayOneShot(GamePlay.Instance.OutlandInfo.OutlandPlayAudio[m_Index]);
        }
    }

    public class BossBeginPerformAction : Action
    {
        public BossBeginPerformAction()
            : base()
        {
        }

        public override void Do()
        {
            base.Do();

            // Only living bosses of type GameAI.BossWormEscape are asked to begin their
            // performance, and each one is checked again for being destroyed or dead.
            List<GameAI.BossWormEscape> bosses = GameFlow.GetLevelData().GetPawnsAlive<GameAI.BossWormEscape>();

            foreach (GameAI.BossWormEscape boss in bosses)
            {
                if (boss != null)
                {
                    if (!boss.IsDestroyed && !boss.Dead)
                    {
                        boss.BeginPerform();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 播放随机摄像机动画
    /// </summary>
    public class PlaySceneCameraAnimRandomAction : Action
    {
        private bool mIsLoop;
        private int mIndexBegin = 0;  //随机起点
        private int mIndexEnd = 1;    //区间随机终点

        public PlaySceneCameraAnimRandomAction()
            : base()
        { }

        public override void LoadStaticData(CSVTable t)
        {
            mIndexBegin = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
            mIndexEnd = CastUtil.ParseInt(t[mActionId]["Pramater2"]);
            mIsLoop = (CastUtil.ParseInt(t[mActionId]["Pramater3"]) == 1);
        }

        public override void Do()
        {
            base.Do();
            if (mIndexBegin >= 0)
            {
                // Begin and end are both inclusive. With begin 2 and end 4, the count passed to
                // RandomIndex is 3, and begin plus the result picks the animation. An end below
                // begin, or a negative bound, plays nothing.
                if (mIndexEnd >= 0 && mIndexEnd >= mIndexBegin)   //区间随机
                {
                    if (GameFlow.GetLevelData() != null)
                    {
                        int index = mIndexBegin + RandomUtil.RandomIndex(mIndexEnd - mIndexBegin + 1);
                        GameFlow.GetLevelData().GetGamePlay().CameraController.PlayCameraAnim(index, mIsLoop);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 显示怪物图鉴
    /// </summary>
    public class ShowMonsterInfoAction : Action
    {
        private int mNpcId;

        public ShowMonsterInfoAction()
            : base()
        { }

        public override void LoadStaticData(CSVTable t)
        {
            mNpcId = CastUtil.ParseInt(t[mActionId]["Pramater1"]);
        }

        public override void Do()
        {
            base.Do();
            GamePlay curLevel = GamePlay.Instance;
            if (curLevel != null)
            {
                // Like the other guide steps, the monster introduction is skipped along with the
                // guide.
                if (curLevel.OutlandInfo.IsSkipGuide)
                {
                    return;
                }
            }

            // Npc ids of 0 or below show nothing.
            if (mNpcId > 0)
            {
                BehaviourLocator<NpcIntroduce, UISystem.NpcIntroduceBhvr>.GetInstance().ShowNpcIntroduce(mNpcId);
            }
        }
    }
}
