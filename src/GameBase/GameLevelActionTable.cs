/*
 * Turns numbered rows of a per-mode level action table into executable objects and runs them
 * against the current level. Action.Generate picks the table for the map logic type, reads the
 * row's ActionType, creates the GameBase class of the same name by reflection, binds it to the
 * level and lets the subclass read its ParamN columns. Do then applies the effect. Effects include
 * activating spawn or pickup points, creating or driving timers and counters, changing scene NPC
 * states, pausing or ending the outland, and broadcasting a message. Most subclasses treat a
 * parameter of 0 as "not configured" and do nothing.
 */
using System;
using UnityEngine;
using UISystem;
using Gameplay;

namespace GameBase
{
    #region Base Action

    /// <summary>
    /// Base of every table-driven level action; instances come from Generate and are bound to one
    /// SwitchRegistry, which subclasses reach through GameLevel.
    /// </summary>
    public class Action
    {
        protected SwitchRegistry mLevel = null;

        protected SwitchRegistry GameLevel
        {
            get { return mLevel; }
        }

        public int mActionId;
        public ActionType mActionType;

        /// <summary>
        /// Returns null for a non-positive id, an unsupported logic type or an ActionType outside
        /// the open range (NONE, MAX). Otherwise the enum name picks the class: a row whose
        /// ActionType is CreateTimerAction yields a GameBase.CreateTimerAction. Every ActionType
        /// member between NONE and MAX therefore needs a same-named Action subclass in this
        /// namespace.
        /// </summary>
        public static Action Generate( SwitchRegistry level, MapLogicType logicType, int actionId )
		{
			CSVTable t = null;

			if ( actionId <= 0 )
				return null;
			if ( logicType == MapLogicType.EMapLogicBattle )
				t = CSVTableBundle.Load("GameLevelActionIndexBattle");
			else if ( logicType == MapLogicType.EMapLogicNoEnd )
				t = CSVTableBundle.Load("GameLevelActionIndexNoEnd");
			else if ( logicType == MapLogicType.EMapLogicEndless )
				t = CSVTableBundle.Load("GameLevelActionIndexEndless");
			else
				return null;

			// A missing or unparsable ActionType cell parses to 0, which the range check below
			// rejects as long as 0 is not above NONE.
			int kActionType = CastUtil.ParseInt(t[actionId]["ActionType"], 0);
			if(kActionType <= (int)ActionType.NONE || kActionType >= (int)ActionType.MAX)
				return null;

            ActionType type = (ActionType)kActionType;

            string subTypeClsPath = "GameBase." + type.ToString();
			// Type.GetType with a namespace-qualified name and no assembly name searches the
			// calling assembly, so the subclasses must live in the same assembly as this class.
			var obj = Activator.CreateInstance(Type.GetType(subTypeClsPath));

            Action action = (Action)(obj);
            if (action != null)
            {
                // Level, id and type are set before LoadStaticData because every override indexes
                // the table row with mActionId.
                action.mLevel = level;
                action.mActionId = actionId;
                action.mActionType = type;
                action.LoadStaticData(t);
            }

            return action;
        }

        /// <summary>
        /// Subclasses read their ParamN columns from row mActionId of the table Generate loaded;
        /// the base reads nothing.
        /// </summary>
        public virtual void LoadStaticData( CSVTable t )
        {
        }

        /// <summary>
        /// Subclasses call this first; it has no effect of its own.
        /// </summary>
        public virtual void Do()
        {
        }
    }

    // 关卡中目前是路点组激活
    public class ActiveSpawnPointAction : Action
    {
        public int mStartGroupId;
        public int mRandomCount;

        /// <summary>
        /// Param1 is the spawn group to activate and Param2 is the random count passed to the spawn
        /// point host with it.
        /// </summary>
        public override void LoadStaticData( CSVTable t )
        {
            mStartGroupId = CastUtil.ParseInt( t[mActionId]["Param1"], 0 );
            mRandomCount = CastUtil.ParseInt( t[mActionId]["Param2"], 0 );
        }

        public override void Do()
        {
            base.Do();

            if ( mStartGroupId == 0 )
                return;

            GameLevel.GetLevel().NpcSpawnPointHost.ActiveByGroupId( mStartGroupId, mRandomCount );
        }
    }

    public class CreateTimerAction : Action
    {
        public int mTimerId;
        public override void LoadStaticData( CSVTable t )
        {
            // Param1 is the timer id; 0 makes Do a no-op.
            mTimerId = CastUtil.ParseInt( t[mActionId]["Param1"], 0 );
        }
        public override void Do()
        {
            base.Do();
            if ( mTimerId == 0 )
                return;
            // Creation runs at most once per id: an existing timer is left untouched, so repeating
            // this action cannot reset a running timer.
            if ( GameLevel.GetLevel().TimerHost.GetTimer( mTimerId ) != null )
                return;
            // The new timer is only registered, not started; StartTimerAction or
            // RestartTimerAction sets mStart.
            Timer timer = new Timer();
            timer.mTimerId = mTimerId;
            GameLevel.GetLevel().TimerHost.AddTimer( timer );
        }
    }

    public class StartTimerAction : Action
    {
        public int mTimerId;
        public override void LoadStaticData( CSVTable t )
        {
            mTimerId = CastUtil.ParseInt( t[mActionId]["Param1"], 0 );
        }
        public override void Do()
        {
            base.Do();
            if ( mTimerId == 0 )
                return;

            // A timer id that was never created is ignored silently.
            Timer timer = GameLevel.GetLevel().TimerHost.GetTimer( mTimerId );
            if (timer != null)
            {
                timer.mStart = true;
            }
        }
    }

    public class CreateCounerAction : Action
    {
        public int mCounterId;
        public override void LoadStaticData( CSVTable t )
        {
            mCounterId = CastUtil.ParseInt( t[mActionId]["Param1"], 0 );
        }
        public override void Do()
        {
            base.Do();
            if ( mCounterId == 0 )
                return;
            // Same rule as CreateTimerAction: a counter is added only if none exists with this id.
            Counter counter = GameLevel.GetLevel().CounterHost.GetCounter( mCounterId );
            if ( counter != null )
                return;
            counter = new Counter();
            counter.mCounterId = mCounterId;
            GameLevel.GetLevel().CounterHost.AddCounter( counter );
        }
    }

    public class CounterAddAction : Action
    {
        public int mCounterId;
        public int mAddValue;

        public override void LoadStaticData( CSVTable t )
        {
            mCounterId = CastUtil.ParseInt(t[mActionId]["Param1"], 0);
            mAddValue = CastUtil.ParseInt(t[mActionId]["Param2"], 0);
        }

        public override void Do()
        {
            base.Do();
            if ( mCounterId == 0 )
                return;
            // Adds Param2, which may be negative, to an existing counter; a counter that was never
            // created is skipped.
            Counter counter = GameLevel.GetLevel().CounterHost.GetCounter( mCounterId );
            if ( counter == null )
                return;
            counter.AddCount( mAddValue );
        }
    }

    public class CounterClearAction : Action
    {
        public int mCounterId;
        public override void LoadStaticData( CSVTable t )
        {
            mCounterId = CastUtil.ParseInt(t[mActionId]["Param1"], 0);
        }
        public override void Do()
        {
            base.Do();
            if ( mCounterId == 0 )
                return;
            Counter counter = GameLevel.GetLevel().CounterHost.GetCounter( mCounterId );
            if ( counter == null )
                return;
            // Clears by adding the negative of the current value through AddCount, not by
            // assigning. For example, CountValue 7 gives AddCount(-7), which leaves 0.
            counter.AddCount( 0 - counter.CountValue );
        }
    }

    public class SceneNpcChangeStateAction : Action
    {
        public int mNpcId;
        public int mNpcGroupId;
        public SceneNpcState mChangeToState;

        /// <summary>
        /// Param3 is cast straight to SceneNpcState, so the table stores the enum's numeric value.
        /// </summary>
        public override void LoadStaticData( CSVTable t )
        {
            mNpcId = CastUtil.ParseInt(t[mActionId]["Param1"], 0);
            mNpcGroupId = CastUtil.ParseInt(t[mActionId]["Param2"], 0);
            mChangeToState = (SceneNpcState)CastUtil.ParseInt(t[mActionId]["Param3"], 0);
        }

        public override void Do()
        {
            base.Do();
            // A single NPC id takes precedence; the group id is used only when Param1 is 0, and a
            // group change applies to every NPC the host returns.
            if ( mNpcId != 0 )
            {
                SceneNpc npc = GameLevel.GetLevel().SceneNpcHost.GetSceneNpcById( mNpcId );
                if ( npc != null )
                {
                    npc.SetState( mChangeToState, null );
                }
            }
            else if ( mNpcGroupId != 0 )
            {
                SceneNpc[] npcs = GameLevel.GetLevel().SceneNpcHost.GetSceneNpcByGroupId( mNpcGroupId );
                if ( npcs != null )
                {
                    foreach ( SceneNpc npc in npcs )
                    {
                        npc.SetState( mChangeToState, null );
                    }
                }
            }
        }
    }

    /// <summary>
	/// 地图自动启动
    /// </summary>
    public class OutlandStartAction : Action
    {
        public override void Do()
        {
            base.Do();
            // Unpauses through the level's GamePlay reference; nothing happens if the level has
            // none.
            if ( GameLevel.GetGamePlay() != null )
            {
                GameLevel.GetGamePlay().Pause = false;
            }
        }
    }

    /// <summary>
    /// 地图单关完成
    /// </summary>
    public class OutlandLevelSucceedAction : Action
    {
        public override void Do()
        {
            base.Do();
            // Uses the global GamePlay.Instance rather than the level's GamePlay.
            if ( GamePlay.Instance != null )
            {
                GamePlay.Instance.OutlandLevelSucceed();
            }
        }
    }

    public class OutlandFailedAction : Action
    {
        public override void Do()
        {
            base.Do();
            if ( GamePlay.Instance != null )
            {
                GamePlay.Instance.OutlandFailed();
            }
        }
    }

    public class SetOutlandLevelGlobalMessageAction : Action
    {
        public int mMessageId;

        public override void LoadStaticData( CSVTable t )
        {
            mMessageId = CastUtil.ParseInt(t[mActionId]["Param1"], 0);
        }

        public override void Do()
        {
            base.Do();
        }
    }

    /// <summary>
    /// 广播游戏信息
    /// </summary>
    public class BroadcastMessageAction : Action
    {
        public int mMessageId;
        public override void LoadStaticData( CSVTable t )
        {
            mMessageId = CastUtil.ParseInt(t[mActionId]["Param1"], 0);
        }
        public override void Do()
        {
            base.Do();
            // Zero and negative ids are both ignored; the message is sent with an empty argument
            // array.
            if ( mMessageId <= 0 )
                 return;
           GameMessage.ReceiveMessage( mMessageId, new object[0] );
        }
    }

    public class OutlandStopAction : Action
    {
        public override void Do()
        {
            base.Do();
            if ( GameLevel.GetGamePlay() != null )
            {
                // Pausing also sets IsSuper on the main character, but only while a GamePlay
                // exists.
                GameLevel.GetGamePlay().Pause = true;
                PlayerPawnBase player = Shortcut.GetMainChar();
                if (player != null)
                {
                    player.IsSuper = true;
                }
            }
        }
    }

    //由Boss阶段切换至掉落阶段等同于PVE的结算阶段
    public class PVESettleAction : Action
    {
        public override void Do()
        {
            base.Do();
            if ( GamePlay.Instance != null )
            {
                GamePlay.Instance.OutlandSucceed();
            }
        }
    }

    public class BossDropAction : Action
    {
        public int mDropGroupId;
        public override void LoadStaticData( CSVTable t )
        {
            mDropGroupId = CastUtil.ParseInt(t[mActionId]["Param1"], 0);
        }
        public override void Do()
        {
            base.Do();
        }
    }

    public class PlayerFreezeAction:Action
    {
        public override void Do()
        {
            base.Do();
        }
    }

    public class PlayerUnfreezeAction:Action
    {
        public override void Do()
        {
            base.Do();
        }
    }

    public class PlayerResetAction : Action
    {
        public override void Do()
        {
            base.Do();
            // Delegates entirely to GamePlay.PlayerReset; nothing happens without a GamePlay.
            if ( GameLevel.GetGamePlay() != null )
            {
                GameLevel.GetGamePlay().PlayerReset();
            }
        }
    }

    public class RestartTimerAction : Action
    {
        public int mTimerId;
        public override void LoadStaticData( CSVTable t )
        {
            mTimerId = CastUtil.ParseInt(t[mActionId]["Param1"], 0);
        }
        public override void Do()
        {
            base.Do();
            if ( mTimerId == 0 )
                return;

            Timer timer = GameLevel.GetLevel().TimerHost.GetTimer( mTimerId );
            if (timer != null)
            {
                // Clearing before setting mStart makes this a restart from zero; StartTimerAction
                // keeps the accumulated value.
                timer.ClearValue();
                timer.mStart = true;
            }
        }
    }

    public class ActiveScenePickupPointAction : Action
    {
        public int mId;
        public int mGroupId;
        public int mRandomCount;
        public override void LoadStaticData( CSVTable t )
        {
            mId = CastUtil.ParseInt(t[mActionId]["Param1"], 0);
            mGroupId = CastUtil.ParseInt(t[mActionId]["Param2"], 0);
            mRandomCount = CastUtil.ParseInt(t[mActionId]["Param3"], 0);
        }
        public override void Do()
        {
            base.Do();
            // A positive point id takes precedence; otherwise a positive group id activates
            // mRandomCount points of that group; with neither, nothing happens.
            if ( mId > 0 )
            {
                GameLevel.GetLevel().ScenePickupStartPointHost.ActiveById( mId );
            }
            else if ( mGroupId > 0 )
            {
                GameLevel.GetLevel().ScenePickupStartPointHost.ActiveByGroupId( mGroupId, mRandomCount );
            }
        }
    }

    #endregion
}
