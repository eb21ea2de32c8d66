using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UISystem;
using UnityEngine;
namespace Gameplay
{
    public sealed class TaskCounterView : BhvrViewBase<TaskCounterView, TaskCounterBhvr>
    {
        public TaskCounterView()
        {
        }

        /// <summary>
        /// ELimit is the count of real types and works as an end or none marker, so add new types
        /// before it.
        /// </summary>
        public enum Type
        {
            EKillTarget,
            ECarriagePickUpBox,
            ECarriagePutDownBox,
            ECarriagePickUpFuel,
            ECarriagePutDownFuel,
            ELimit
        }
    }

    public sealed partial class TaskFinishView : BhvrViewBase<TaskFinishView, TaskFinishBhvr>
    {
        public TaskFinishView()
        {
        }
        #region

        /// <summary>
        /// Hand-written coroutine: first MoveNext yields a WaitForSeconds of time, the second calls
        /// OnFinishDelayElapsed once and ends. Any state other than 0 or 1 returns false, so it
        /// never runs twice.
        /// </summary>
        private sealed class FinishDelayIterator : IDisposable, IEnumerator, IEnumerator<object>
        {
            internal float time;

            internal int state;

            internal object current;

            internal float savedTime;

            internal TaskFinishView owner;

            public FinishDelayIterator()
            {
            }

            object IEnumerator<object>.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            object IEnumerator.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            public bool MoveNext()
            {
                switch (this.state)
                {
                    case 0:
                        // The wait is built from time when the iterator starts, so changing time
                        // after the first MoveNext has no effect on this delay.
                        this.current = new WaitForSeconds(this.time);
                        this.state = 1;
                        return true;
                    case 1:
                        // Runs on the step after the wait, so the owner's callback fires after
                        // time seconds, not on the frame the coroutine starts.
                        this.owner.OnFinishDelayElapsed();
                        this.state = 2;
                        break;
                }
                return false;
            }

            [DebuggerHidden]
            public void Dispose()
            {
                // State 3 matches no case, so a disposed iterator returns false and the callback
                // is skipped if it had not yet run.
                this.state = 3;
            }

            [DebuggerHidden]
            public void Reset()
            {
                // Reset is unsupported; start a new iterator to run the delay again.
                throw new NotSupportedException();
            }
        }

        #endregion
    }
    public sealed class TaskGoalTextView : BhvrViewBase<TaskGoalTextView, TaskGoalTextBhvr>
    {
        private int goalId;

        private StaticText.TextType textType;

        public TaskGoalTextView()
        {
        }
    }

    public sealed class TaskNewTimerView : BhvrViewBase<TaskNewTimerView, TaskNewTimerBhvr>
    {
        public TaskNewTimerView()
        {
        }
    }
    public sealed class TaskOverActView : BhvrViewBase<TaskOverActView, TaskOverActBhvr>
    {
        public TaskOverActView()
        {
        }
    }

    public sealed class TaskOverArenaView : BhvrViewBase<TaskOverArenaView, TaskOverArenaBhvr>
    {
        public TaskOverArenaView()
        {
        }
    }
    public sealed class TaskOverFailView : BhvrViewBase<TaskOverFailView, TaskOverFailBhvr>
    {
        private TaskOverFailView.GotoType gotoType;

        public TaskOverFailView()
        {
        }

        /// <summary>
        /// Both names start with Gogo rather than Goto; keep the spelling when referring to them.
        /// </summary>
        public enum GotoType
        {
            GogoWeaponOnly,
            GogoWeaponAndMercenary
        }
    }

    public sealed class TaskOverMainMapView : BhvrViewBase<TaskOverMainMapView, TaskOverMainMapBhvr>
    {
        public TaskOverMainMapView()
        {
        }
    }

    public sealed class TaskOverNoEndView : BhvrViewBase<TaskOverNoEndView, TaskOverNoEndBhvr>
    {
        public int stepIndex;

        public TaskOverNoEndView()
        {
        }

        /// <summary>
        /// Result data for the endless-mode end screen; HighestScore sits beside Score so both can
        /// be shown.
        /// </summary>
        public class ParamData
        {
            public int Score;

            public int Step;

            public int GameCoin;

            public int ItemTypeId;

            public int ItemCount;

            public int HighestScore;

            public ParamData()
            {
            }
        }
    }
    public sealed class TaskProgressbarView : BhvrViewBase<TaskProgressbarView, TaskProgressbarBhvr>
    {
        private bool isActive;

        private TaskProgressbarView.GetProgress getProgress;

        private bool isEffectActive;

        private UISprite iconSprite;

        /// <summary>
        /// Normal bar colour in 0..1 channels; 0.7098 is 181 of 255 on green.
        /// </summary>
        private Color normalColor = new Color(0f, 0.709803939f, 1f, 1f);

        private Color warningColor = Color.red;

        /// <summary>
        /// Effect length in seconds.
        /// </summary>
        private float effectDuration = 2f;

        public TaskProgressbarView()
        {
        }

        public enum EffectType
        {
            EAddCapacity,
            EReduceCapacity,
            ERotateIcon
        }

        /// <summary>
        /// Polled to read the bar's current progress.
        /// </summary>
        public delegate float GetProgress();
    }
    public sealed class TaskTargetShowView : BhvrViewBase<TaskTargetShowView, TaskTargetShowBhvr>
    {
        private float showTime;

        public TaskTargetShowView()
        {
        }
    }

    public sealed class TaskTimerView : BhvrViewBase<TaskTimerView, TaskTimerBhvr>
    {
        private TaskTimerView.GetCurTime getCurTime;

        private int lastSeconds;

        private int totalSeconds;

        public TaskTimerView()
        {
        }

        /// <summary>
        /// Polled for the current time; lastSeconds and totalSeconds hold whole seconds.
        /// </summary>
        public delegate float GetCurTime();
    }
    public sealed class TaskView : BhvrViewBase<TaskView, TaskBhvr>
    {
        /// <summary>
        /// ELimit here means no check type is chosen yet.
        /// </summary>
        private TaskView.CheckType primaryCheckType = TaskView.CheckType.ELimit;

        private TaskView.CheckType secondaryCheckType = TaskView.CheckType.ELimit;

        private bool isDirty;

        private bool isShown;

        private int selectedIndex;

        private List<IEndlessDataProvider> endlessDataProviders;

        public TaskView()
        {
        }

        /// <summary>
        /// ELimit ends the list and is the default for both check slots, so keep it last.
        /// </summary>
        public enum CheckType
        {
            EAchieve,
            EMainQuest,
            EDailyQuest,
            EActivate,
            ELimit
        }
    }
    public sealed class TelescopeView : BhvrViewBase<TelescopeView, TelescopeBhvr>
    {
        private OperatingProgress operatingProgress;

        /// <summary>
        /// Starts at 3.
        /// </summary>
        private int maxCount = 3;

        private float elapsedTime;

        public TelescopeView()
        {
        }
    }

    public sealed class TipView : BhvrViewBase<TipView, TipBhvr>
    {
        public Vector3 tipPosition;

        public TipView()
        {
        }
    }
    public sealed class TrainingFuncView : BhvrViewBase<TrainingFuncView, TrainingFuncBhvr>
    {
        private TrainingFuncView.FuncType funcType;

        private TrainingFuncView.OnClickCallback onClickCallback;

        public TrainingFuncView()
        {
        }

        /// <summary>
        /// Count is the number of real functions, so add new ones before it.
        /// </summary>
        public enum FuncType
        {
            Stars,
            ChangeWeapon,
            Rage,
            SnipingRifle,
            Grenade,
            Count
        }

        public delegate void OnClickCallback();
    }

    public sealed class TrainingGuideView : BhvrViewBase<TrainingGuideView, TrainingGuideBhvr>
    {
        private TrainingGuideView.GuideType guideType;

        public TrainingGuideView()
        {
        }

        /// <summary>
        /// Invalid is the not-set value and stays last.
        /// </summary>
        public enum GuideType
        {
            RepairObstacle,
            ShootTraining,
            AimTraining,
            NewAimTraining,
            WalkFrobitRotate,
            WalkWithRotate,
            AimTarget,
            QuickSwitchFireMode,
            Invalid
        }
    }
    public sealed class TrainingHoldView : BhvrViewBase<TrainingHoldView, TrainingHoldBhvr>
    {
        /// <summary>
        /// holdTime is compared against requiredHoldTime while isHolding is set.
        /// </summary>
        private float holdTime;

        private float requiredHoldTime;

        private bool isHolding;

        public TrainingHoldView()
        {
        }
    }

    public sealed class TrainingRotateView : BhvrViewBase<TrainingRotateView, TrainingRotateBhvr>
    {
        public TrainingRotateView()
        {
        }
    }

    public sealed class TrainingWalkView : BhvrViewBase<TrainingWalkView, TrainingWalkBhvr>
    {
        public TrainingWalkView()
        {
        }
    }
    public sealed class TrialBindView : BhvrViewBase<TrialBindView, TrialBindBhvr>
    {
        /// <summary>
        /// Static, so one comparison is shared by every instance.
        /// </summary>
        private static Comparison<UserAccount> accountComparison;

        /// <summary>
        /// Name and password start empty rather than null.
        /// </summary>
        public string accountName = string.Empty;

        public string accountPassword = string.Empty;

        /// <summary>
        /// Account type is kept as a string and starts as "1".
        /// </summary>
        private string accountType = "1";

        private int bindStep;

        /// <summary>
        /// Default channel name unless changed.
        /// </summary>
        private string channelName = "probe_official";

        public TrialBindView()
        {
        }
    }
    public sealed partial class UISystemView : BhvrViewBase<UISystemView, UISystemBhvr>
    {
        /// <summary>
        /// Key name used for the IAP choice; renaming it changes which stored value is found.
        /// </summary>
        private string iapChoiceKey = "IAP_PERMANENT_CHOICE";

        public UISystemView()
        {
        }
        #region

        /// <summary>
        /// Same shape as FinishDelayIterator: yields one WaitForEndOfFrame, then calls OnEndOfFrame
        /// once after that frame finishes rendering.
        /// </summary>
        private sealed class EndOfFrameIterator : IDisposable, IEnumerator, IEnumerator<object>
        {
            internal int state;

            internal object current;

            internal UISystemView owner;

            public EndOfFrameIterator()
            {
            }

            object IEnumerator<object>.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            object IEnumerator.Current
            {
                [DebuggerHidden]
                get
                {
                    return this.current;
                }
            }

            public bool MoveNext()
            {
                switch (this.state)
                {
                    case 0:
                        // Waiting for end of frame defers OnEndOfFrame until after the current
                        // frame's rendering, later than a plain one-frame yield.
                        this.current = new WaitForEndOfFrame();
                        this.state = 1;
                        return true;
                    case 1:
                        this.owner.OnEndOfFrame();
                        this.state = 2;
                        break;
                }
                return false;
            }

            [DebuggerHidden]
            public void Dispose()
            {
                // Disposing before the second MoveNext leaves state at 3, so OnEndOfFrame is not
                // called.
                this.state = 3;
            }

            [DebuggerHidden]
            public void Reset()
            {
                throw new NotSupportedException();
            }
        }

        #endregion
    }
    public sealed class UnlimitGameCntView : BhvrViewBase<UnlimitGameCntView, UnlimitGameCntBhvr>
    {
        private int gameCount;

        public UnlimitGameCntView()
        {
        }
    }

    public sealed class VipFeatView : BhvrViewBase<VipFeatView, VipFeatBhvr>
    {
        private int vipLevel;

        public VipFeatView()
        {
        }
    }
    public sealed class WaitingDataView : BhvrViewBase<WaitingDataView, WaitingDataBhvr>
    {
        private float elapsedTime;

        private WaitingDataView.ShowType showType;

        public WaitingDataView()
        {
        }

        /// <summary>
        /// EWaitData is for waiting on data and ELoadRes for loading resources.
        /// </summary>
        public enum ShowType
        {
            EWaitData,
            ELoadRes
        }

        /// <summary>
        /// Picks the sprite set for the login screen or the hall.
        /// </summary>
        public enum SpriteType
        {
            ELogin,
            EHall
        }
    }
}
