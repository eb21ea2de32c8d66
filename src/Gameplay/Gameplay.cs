/*
 * Defines the in-level and result windows as views that each drive one UI behaviour (Bhvr) through
 * GetBhvr, OpenWindow and CloseWindow from BhvrViewBase. AddBehaviour overrides register button
 * messages on the attached Bhvr, and Init overrides register network packet handlers with
 * NetworkDispatcher. Open methods store state such as delegates, deadlines or row lists in fields,
 * and Tick reads those fields each frame to poll progress, redraw a timer, close a window or
 * rebuild a list. Level results arrive as packets. A record packet opens the main-map window or
 * the fail window, and an endless-run packet is packed into a ParamData and handed to the
 * challenge rank panel, which later calls TaskOverNoEndView.Show. Two small iterator classes act
 * as coroutines: each waits one step and then calls back into its owning view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UISystem;
using UnityEngine;
namespace Gameplay
{
    /// <summary>
    /// Counter window with one icon object per Type, picked by index, and a single count label.
    /// </summary>
    public sealed class TaskCounterView : BhvrViewBase<TaskCounterView, TaskCounterBhvr>
    {
        public TaskCounterView()
        {
        }

        /// <summary>
        /// OpenView casts a value to its int to index TypeObjs, so the order of these members must
        /// match the order of the Bhvr's TypeObjs array.
        /// </summary>
        public enum Type
        {
            KILLING,
            TRANSPORT,
            ECarriagePutDownBox,
            ECarriagePickUpFuel,
            ECarriagePutDownFuel,
            ELimit
        }

        /// <summary>Shows the count with the type's icon and opens the window.</summary>
        public void OpenView(TaskCounterView.Type type, int count)
        {
            // With no Bhvr nothing is filled, but the window still opens below.
            TaskCounterBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                for (int i = 0; i < bhvr.TypeObjs.Length; i++)
                {
                    // Only the icon whose index equals the type stays active. For example,
                    // TRANSPORT (1) shows TypeObjs[1] and hides the rest. A type past the array's
                    // end leaves every icon hidden.
                    UITools.SetActive(bhvr.TypeObjs[i], i == (int)type);
                }
                UITools.FillLabel(bhvr.CountText, count);
            }
            OpenWindow();
        }

        /// <summary>Shows the count as "current/most".</summary>
        public void ResetText(int curNum, int maxNum)
        {
            TaskCounterBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                // For example, 3 and 10 give "3/10". Nothing clamps the values, so a curNum above
                // maxNum is shown as it is.
                UITools.FillLabel(bhvr.CountText, string.Format("{0}/{1}", curNum, maxNum));
            }
        }

        /// <summary>Closes the window.</summary>
        public void Hide()
        {
            CloseWindow();
        }

        /// <summary>Closes the window.</summary>
        public void CloseView()
        {
            CloseWindow();
        }
    }

    public sealed partial class TaskFinishView : BhvrViewBase<TaskFinishView, TaskFinishBhvr>
    {
        public TaskFinishView()
        {
        }

        /// <summary>
        /// Shows the success or the failure banner and closes it after the Bhvr's ShowTime.
        /// </summary>
        public void FinishTask(bool success)
        {
            // Without a Bhvr there is nowhere to run the coroutine, so the window is not opened at
            // all.
            TaskFinishBhvr bhvr = GetBhvr();
            if (bhvr == null)
            {
                return;
            }
            // The two banners are set as opposites, so exactly one of them is active.
            UITools.SetActive(bhvr.SuccessObj, success);
            UITools.SetActive(bhvr.FailObj, !success);
            OpenWindow();
            // The iterator is run as a Unity coroutine on the Bhvr's MonoBehaviour. The close
            // therefore happens only if that object stays active for ShowTime seconds. Each call
            // starts its own delay. With ShowTime 2, calls at 0s and 1.5s close the window at 2s.
            FinishDelayIterator delay = new FinishDelayIterator();
            delay.time = bhvr.ShowTime;
            delay.owner = this;
            bhvr.StartCoroutine(delay);
        }

        private void OnFinishDelayElapsed()
        {
            CloseWindow();
        }
        #region

        /// <summary>
        /// Coroutine state machine: state 0 yields a WaitForSeconds of time, state 1 calls the
        /// owner's OnFinishDelayElapsed and ends, and any later state just returns false. time and
        /// owner must be set before Unity first calls MoveNext.
        /// </summary>
        private sealed class FinishDelayIterator : IDisposable, IEnumerator, IEnumerator<object>
        {
            internal float time;

            /// <summary>
            /// 0 = not started, 1 = waiting, 2 = finished, 3 = disposed.
            /// </summary>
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

            /// <summary>
            /// Trace: the first call yields the wait and returns true. Unity resumes after the
            /// wait, and the second call closes the window and returns false. States 2 and 3 fall
            /// through the switch and return false.
            /// </summary>
            public bool MoveNext()
            {
                switch (this.state)
                {
                    case 0:
                        this.current = new WaitForSeconds(this.time);
                        this.state = 1;
                        return true;
                    case 1:
                        this.owner.OnFinishDelayElapsed();
                        this.state = 2;
                        break;
                }
                return false;
            }

            [DebuggerHidden]
            public void Dispose()
            {
                // After Dispose, MoveNext matches no case, so the owner's callback can no longer
                // run.
                this.state = 3;
            }

            [DebuggerHidden]
            public void Reset()
            {
                // The sequence cannot be restarted; a new iterator has to be made instead.
                throw new NotSupportedException();
            }
        }

        #endregion
    }
    public sealed class TaskGoalTextView : BhvrViewBase<TaskGoalTextView, TaskGoalTextBhvr>
    {
        /// <summary>
        /// The goal shown last. ClearTaskText resets it to 0, paired with TextType_invalid.
        /// </summary>
        private int goalId;

        private StaticText.TextType textType;

        public TaskGoalTextView()
        {
        }

        /// <summary>
        /// Shows the goal: the message textId when it is not 0, else the static text textType.
        /// </summary>
        public void SetTaskText(GamePlayTarget.GamePlayTargetType targetType, int textId, StaticText.TextType textType)
        {
            this.goalId = textId;
            this.textType = textType;
            TaskGoalTextBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                // A non-zero textId takes that message's Param1 as a localization key. A textId of
                // 0 falls back to the static text for textType.
                string text = textId != 0 ? Localization.Get(CSVData.MessageData.Instance.GetMessageInfoById(textId).Param1) : StaticText.LoadString(textType);
                UITools.FillLabel(bhvr.GoalText, text);
            }
            OpenWindow();
        }

        /// <summary>Forgets the goal and closes the window.</summary>
        public void ClearTaskText()
        {
            // Resets both goal fields together, so neither keeps a value from the cleared goal.
            this.goalId = 0;
            this.textType = StaticText.TextType.TextType_invalid;
            TaskGoalTextBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                // The label is emptied before closing, so the old goal text does not stay in the
                // widget.
                UITools.FillLabel(bhvr.GoalText, string.Empty);
            }
            CloseWindow();
        }
    }

    /// <summary>
    /// Binds TaskNewTimerBhvr to the base view and adds no behaviour of its own.
    /// </summary>
    public sealed class TaskNewTimerView : BhvrViewBase<TaskNewTimerView, TaskNewTimerBhvr>
    {
        public TaskNewTimerView()
        {
        }
    }
    /// <summary>
    /// Binds TaskOverActBhvr to the base view and adds no behaviour of its own.
    /// </summary>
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

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            // Confirm only closes this window; it does not call GameFlow here.
            GetBhvr().RegisterMessage(TaskOverArenaBhvr.GroupKey.OnConfirm, CloseWindow);
        }

        /// <summary>
        /// Opened in the hall after an arena fight (GameHallPostShowManager): the fight's record,
        /// won or lost, and the rank the character holds now.
        /// </summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            // The rank is taken from the shared arena context, not from the records scanned below.
            CharacterArenaData arena = GameContext<CharacterArenaData>.instance;
            UITools.FillLabel(GetBhvr().Rank, arena.SelfRank);
            CharacterArenaData.BattleRecord last = null;
            foreach (CharacterArenaData.BattleRecord record in arena.GetBattleRecords())
            {
                // Keeps the record with the greatest battleTimeStamp. Because the comparison is
                // strict, a tie keeps the earlier one: stamps 5, 9, 9 pick the first 9.
                if (last == null || record.battleTimeStamp > last.battleTimeStamp)
                {
                    last = record;
                }
            }
            // With no records, last is null, so Win is hidden and Lose is shown. Win and Lose are
            // never both active.
            UITools.SetActive(GetBhvr().Win, last != null && last.IWin);
            UITools.SetActive(GetBhvr().Lose, last == null || !last.IWin);
        }
    }
    public sealed class TaskOverFailView : BhvrViewBase<TaskOverFailView, TaskOverFailBhvr>
    {
        /// <summary>
        /// Chosen in Show. OnGotoMercenary checks it, so the mercenary path only runs when the
        /// button was offered.
        /// </summary>
        private TaskOverFailView.GotoType gotoType;

        public TaskOverFailView()
        {
        }

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            // Each of the three buttons has its own handler; both goto handlers end in OnConfirm.
            GetBhvr().RegisterMessage(TaskOverFailBhvr.GroupKey.OnConfirm, OnConfirm);
            GetBhvr().RegisterMessage(TaskOverFailBhvr.GroupKey.GotoWeapon, OnGotoWeapon);
            GetBhvr().RegisterMessage(TaskOverFailBhvr.GroupKey.GotoMercenary, OnGotoMercenary);
        }

        /// <summary>
        /// Opens on a lost level: it offers to strengthen the weapons, and the mercenaries too
        /// when the character has any.
        /// </summary>
        public void Show()
        {
            // Any mercenary at all (a count of 1 or more) adds the mercenary option.
            gotoType = GameContext<CharacterMacenaryData>.instance.GetMercenaries().Count > 0 ? GotoType.GogoWeaponAndMercenary : GotoType.GogoWeaponOnly;
            OpenWindow();
            // Runs after OpenWindow, so the button's state is set on a window that has its Bhvr
            // shown.
            UITools.SetActive(GetBhvr().MercenaryBtn, gotoType == GotoType.GogoWeaponAndMercenary);
        }

        private void OnConfirm()
        {
            // The window is closed before the flow leaves for the hall.
            CloseWindow();
            GameFlow.ReturnToHall();
        }

        /// <summary>Back to the hall, where the weapon enhancement opens.</summary>
        private void OnGotoWeapon()
        {
            // The hall's post-show is set before OnConfirm returns to the hall, so the enhancement
            // window is already queued when the hall comes up.
            GameHallPostShowManager.Instance.SetPostShow(GameHallPostShowManager.WinType.WinEnhanceWeapon, true);
            OnConfirm();
        }

        /// <summary>Back to the hall, where the mercenary info opens.</summary>
        private void OnGotoMercenary()
        {
            // If the mercenary option was not offered, the click does nothing and the window stays
            // open.
            if (gotoType == GotoType.GogoWeaponAndMercenary)
            {
                GameHallPostShowManager.Instance.SetPostShow(GameHallPostShowManager.WinType.WinEnhanceMercenary, true);
                OnConfirm();
            }
        }

        /// <summary>
        /// Read by Show and OnGotoMercenary to decide whether the mercenary path is open.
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

        public override void Init()
        {
            base.Init();
            // Registered once in Init, so every PlayerRecordListPacket reaches OnResult, whether
            // or not this window is open.
            NetworkDispatcher.GetInstance().Register<PlayerRecordListPacket>(OnResult);
        }

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(TaskOverMainMapBhvr.GroupKey.OnConfirm, OnConfirm);
        }

        /// <summary>
        /// The server's settlement of a level's record (Flags the outland, Kind its
        /// OutlandExitType, Time the outland's star bits now, Score the experience, Value the coins
        /// given): a won main or elite level opens this window, a lost one the fail window. An
        /// endless run shows its end on its reward (TaskOverNoEndView).
        /// </summary>
        private void OnResult(PlayerRecordListPacket packet)
        {
            CSVData.OutlandData outland = CSVData.Outland.Instance.GetOutlandDataById(packet.Flags);
            // An unknown outland or an endless one is ignored here; endless runs are shown through
            // PlayerQuestListPacket.
            if (outland == null || outland.MapType == EOutlandType.EOutlandType_Endless)
            {
                return;
            }
            // Any Kind other than OET_Success counts as a loss and opens the fail window instead
            // of this one.
            if (packet.Kind != (byte)GameBase.OutlandExitType.OET_Success)
            {
                BehaviourLocator<TaskOverFailView, TaskOverFailBhvr>.GetInstance().Show();
                return;
            }
            OpenWindow();
            int stars = 0;
            // Counts the set bits of Time, one star per bit: 5 (binary 101) gives 2 and 7 (binary
            // 111) gives 3. Time is unsigned, so each shift brings in a zero and the loop ends
            // when no bits are left.
            for (uint bits = packet.Time; bits != 0; bits >>= 1)
            {
                stars += (int)(bits & 1);
            }
            UITools.FillLabel(GetBhvr().Stars, stars);
            UITools.FillLabel(GetBhvr().Exp, packet.Score);
            UITools.FillLabel(GetBhvr().Coin, packet.Value);
        }

        private void OnConfirm()
        {
            // Closes first, then returns to the hall, in the same order as the fail window.
            CloseWindow();
            GameFlow.ReturnToHall();
        }
    }

    public sealed class TaskOverNoEndView : BhvrViewBase<TaskOverNoEndView, TaskOverNoEndBhvr>
    {
        /// <summary>
        /// Set from data.Step in Show and copied into the TaskOverNode that OnConfirm sends.
        /// </summary>
        public int stepIndex;

        /// <summary>The rewards of the run, listed by NoEndTotalReward when the view is confirmed.</summary>
        private List<SPlayerUlidNode> rewards = new List<SPlayerUlidNode>();

        public TaskOverNoEndView()
        {
        }

        public override void Init()
        {
            base.Init();
            // Registered once in Init, so every PlayerQuestListPacket reaches OnEndlessResult.
            NetworkDispatcher.GetInstance().Register<PlayerQuestListPacket>(OnEndlessResult);
        }

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(TaskOverNoEndBhvr.GroupKey.OnConfirm, OnConfirm);
        }

        /// <summary>
        /// The server's answer to an endless run's result (Count the rounds, Progress the score,
        /// Time the best score, UlidList the items given); the coins are the outland's GetCoin. The
        /// challenge rank panel shows it first and hands it on to Show.
        /// </summary>
        private void OnEndlessResult(PlayerQuestListPacket packet)
        {
            GameBase.GamePlay play = GameFlow.GetInstance().GetGamePlay();
            // With no current game play the outland is null, and the coin reward below becomes 0.
            CSVData.OutlandData outland = play == null ? null : CSVData.Outland.Instance.GetOutlandDataById(play.OutlandInfo.OutlandID);
            ParamData data = new ParamData();
            // Progress and Time are cast to int for the score and the best score.
            data.Score = (int)packet.Progress;
            data.Step = packet.Count;
            data.HighestScore = (int)packet.Time;
            data.GameCoin = outland == null ? 0 : outland.GetCoin;
            // A missing list becomes an empty one, so the Count check below and the node built in
            // OnConfirm always get a list.
            rewards = packet.UlidList ?? new List<SPlayerUlidNode>();
            if (rewards.Count > 0)
            {
                // Only the first reward goes into ParamData for display; the whole list stays in
                // rewards for the total-reward window.
                data.ItemTypeId = (int)ItemTypeUtil.ItemULidToTypeId(rewards[0].mUlid);
                data.ItemCount = rewards[0].mCount;
            }
            // This handler does not open the window; the rank panel receives the data first.
            BehaviourLocator<ChallengeRankPanel, ChallengeRankBhvr>.GetInstance().Show(data);
        }

        /// <summary>Opens on the end of an endless run: its score and rounds, the best score, its reward.</summary>
        public void Show(ParamData data)
        {
            // Stored before opening, so OnConfirm reports the rounds of the run being shown.
            stepIndex = data.Step;
            OpenWindow();
            UITools.FillLabel(GetBhvr().Score, data.Score);
            UITools.FillLabel(GetBhvr().Step, data.Step);
            UITools.FillLabel(GetBhvr().GameCoin, data.GameCoin);
            UITools.FillLabel(GetBhvr().HighestScore, data.HighestScore);
            // The reward window is opened alongside, with the coins and the first item's type and
            // count.
            NoEndRewardWindow.RewardData reward = new NoEndRewardWindow.RewardData();
            reward.GameCoin = data.GameCoin;
            reward.ItemTypeId = data.ItemTypeId;
            reward.ItemCnt = data.ItemCount;
            BehaviourLocator<NoEndRewardWindow, NoEndRewardBhvr>.GetInstance().ShowReward(reward);
        }

        /// <summary>The run's rewards by round, then back to the hall (NoEndTotalReward).</summary>
        private void OnConfirm()
        {
            CloseWindow();
            // One node carries the round count and every reward of the run; the total-reward
            // window gets a one-element list.
            TaskOverNode node = new TaskOverNode();
            node.Step = stepIndex;
            node.info = rewards;
            BehaviourLocator<NoEndTotalReward, NoEndTotalRewardBhvr>.GetInstance().ShowTotalReward(new List<TaskOverNode> { node });
        }

        /// <summary>
        /// Carries an endless run's result from OnEndlessResult through the rank panel to Show.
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
        /// <summary>
        /// The view's own open flag, separate from the base isActive. Tick works only when both are
        /// true.
        /// </summary>
        private bool isActive;

        /// <summary>
        /// When set, Tick polls it every frame. Null means the bar keeps the value it was last
        /// given.
        /// </summary>
        private TaskProgressbarView.GetProgress getProgress;

        /// <summary>
        /// True while the icon blinks. Tick clears it once effectDuration has passed.
        /// </summary>
        private bool isEffectActive;

        /// <summary>
        /// The icon of the current type, whose alpha the blink changes. It is null when the type
        /// has no icon.
        /// </summary>
        private UISprite iconSprite;

        /// <summary>
        /// RGBA components in the 0–1 range; this colour is used when no warning is shown.
        /// </summary>
        private Color normalColor = new Color(0f, 0.709803939f, 1f, 1f);

        private Color warningColor = Color.red;

        /// <summary>
        /// Defaults to 2 seconds. Only the delegate overload of ShowProgressbar changes it; the
        /// other overload keeps the last value.
        /// </summary>
        private float effectDuration = 2f;

        public TaskProgressbarView()
        {
        }

        public enum EffectType
        {
            INCREASE,
            DECREASE,
            BLINK,
            NORMAL
        }

        /// <summary>
        /// Polled each frame while the bar is open; its result is written straight into the bar's
        /// value.
        /// </summary>
        public delegate float GetProgress();

        /// <summary>The effect the icon plays: every effect but NORMAL blinks it.</summary>
        private EffectType effectType = EffectType.NORMAL;
        /// <summary>Time.time when the running effect started.</summary>
        private float effectStartTime;

        /// <summary>
        /// Opens the bar for the type; it then follows getProgress every frame. The icon plays the
        /// current effect for effectDuration seconds.
        /// </summary>
        public void ShowProgressbar(TaskProgressbarBhvr.Type type, TaskProgressbarView.GetProgress getProgress, float effectDuration)
        {
            this.getProgress = getProgress;
            this.effectDuration = effectDuration;
            // Opens at the delegate's current value, with no warning, so the colour is normal and
            // no blink is started here.
            Show(type, getProgress(), false);
        }

        /// <summary>Opens the bar for the type at a fixed progress; effect picks the warning colour and starts the icon effect.</summary>
        public void ShowProgressbar(TaskProgressbarBhvr.Type type, float progress, bool effect)
        {
            // Clears any earlier delegate, so Tick does not overwrite the fixed progress.
            this.getProgress = null;
            Show(type, progress, effect);
        }

        /// <summary>Sets the effect the icon plays from now on.</summary>
        public void SetEffect(TaskProgressbarView.EffectType effectType)
        {
            // NORMAL ends any effect. Any other value starts a blink timed from now, and calling
            // again restarts that timer.
            this.effectType = effectType;
            this.isEffectActive = effectType != EffectType.NORMAL;
            this.effectStartTime = Time.time;
        }

        /// <summary>Plays the effect once, for effectDuration seconds.</summary>
        public void Hit(TaskProgressbarView.EffectType effectType)
        {
            SetEffect(effectType);
        }

        /// <summary>Fills the bar, stops following the progress and closes it.</summary>
        public void FinishProgress()
        {
            this.getProgress = null;
            TaskProgressbarBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                // The bar is set full before closing, so it shows complete if the window is shown
                // again without a new value.
                bhvr.ProgressBar.value = 1f;
            }
            CloseView();
        }

        /// <summary>Stops following the progress, sets the effect and closes the bar.</summary>
        public void CloseView(TaskProgressbarView.EffectType effectType = EffectType.NORMAL)
        {
            // With the default NORMAL, any blink is cancelled before the window closes.
            SetEffect(effectType);
            this.getProgress = null;
            this.isActive = false;
            CloseWindow();
        }

        private void Show(TaskProgressbarBhvr.Type type, float progress, bool warning)
        {
            TaskProgressbarBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                // Only the icon whose index equals the type is active.
                for (int i = 0; i < bhvr.TypeIcons.Length; i++)
                {
                    UITools.SetActive(bhvr.TypeIcons[i].gameObject, i == (int)type);
                }
                // The previous icon's alpha is restored, since a close can leave it partway
                // through a blink.
                if (this.iconSprite != null)
                {
                    this.iconSprite.alpha = 1f;
                }
                // A type past the array's end gives null, and Tick then skips the blink.
                this.iconSprite = (int)type < bhvr.TypeIcons.Length ? bhvr.TypeIcons[(int)type] : null;
                bhvr.ProgressBar.value = progress;
                if (bhvr.ProgressBar.foregroundWidget != null)
                {
                    // The warning colour marks the fixed-progress warning; the delegate path
                    // always passes false.
                    bhvr.ProgressBar.foregroundWidget.color = warning ? this.warningColor : this.normalColor;
                }
            }
            // A warning starts the blink even when there is no Bhvr.
            if (warning)
            {
                SetEffect(EffectType.BLINK);
            }
            this.isActive = true;
            OpenWindow();
        }

        /// <summary>Follows the progress and blinks the icon while an effect runs.</summary>
        public override void Tick()
        {
            base.Tick();
            // Both the view's flag and the base window's flag must be true; CloseView clears the
            // first.
            if (!this.isActive || !base.isActive)
            {
                return;
            }
            TaskProgressbarBhvr bhvr = GetBhvr();
            if (bhvr == null)
            {
                return;
            }
            if (this.getProgress != null)
            {
                bhvr.ProgressBar.value = this.getProgress();
            }
            if (this.iconSprite != null)
            {
                if (this.isEffectActive && Time.time - this.effectStartTime < this.effectDuration)
                {
                    // PingPong moves alpha from 0 to 1 and back every 2 seconds. At 0.3s alpha is
                    // 0.3, and at 1.4s it is 0.6. With the default 2-second duration the icon
                    // blinks once.
                    this.iconSprite.alpha = Mathf.PingPong(Time.time - this.effectStartTime, 1f);
                }
                else
                {
                    // Once the duration is over, or when no effect runs, the icon is held fully
                    // opaque.
                    this.isEffectActive = false;
                    this.iconSprite.alpha = 1f;
                }
            }
        }
    }
    public sealed class TaskTargetShowView : BhvrViewBase<TaskTargetShowView, TaskTargetShowBhvr>
    {
        /// <summary>
        /// Time.time at which Tick closes the window.
        /// </summary>
        private float showTime;

        public TaskTargetShowView()
        {
        }

        /// <summary>
        /// Shows the message (its Param1 text formatted with param) for the Bhvr's ShowTime
        /// seconds; the window closes itself in Tick.
        /// </summary>
        public void ShowAsync(CSVData.MessageInfo data, object[] param)
        {
            TaskTargetShowBhvr bhvr = GetBhvr();
            if (bhvr == null)
            {
                return;
            }
            // Param1 is a localization key whose text is the format string. Its placeholders must
            // fit param, or string.Format throws a FormatException.
            UITools.FillLabel(bhvr.TargetText, string.Format(Localization.Get(data.Param1), param));
            // For example, at Time.time 10 with ShowTime 3 the deadline is 13. Calling again
            // before then moves the deadline later.
            this.showTime = Time.time + bhvr.ShowTime;
            OpenWindow();
        }

        public override void Tick()
        {
            base.Tick();
            // Closes on the first frame at or after the deadline, so the text stays up at least
            // ShowTime seconds.
            if (isActive && Time.time >= this.showTime)
            {
                CloseWindow();
            }
        }
    }

    public sealed class TaskTimerView : BhvrViewBase<TaskTimerView, TaskTimerBhvr>
    {
        /// <summary>
        /// Read on each redraw; Hide clears it, and ShowTime then does nothing.
        /// </summary>
        private TaskTimerView.GetCurTime getCurTime;

        /// <summary>
        /// The whole second drawn last. The value -1 forces a redraw on the first ShowTime after
        /// BeginCount.
        /// </summary>
        private int lastSeconds;

        /// <summary>
        /// The value getCurTime gave when counting began, truncated to whole seconds.
        /// </summary>
        private int totalSeconds;

        public TaskTimerView()
        {
        }

        public delegate float GetCurTime();

        /// <summary>Opens the timer; it then shows getCurTime as minutes and seconds.</summary>
        public void BeginCount(GamePlayTarget.GamePlayTargetType targetType, TaskTimerView.GetCurTime getCurTime)
        {
            this.getCurTime = getCurTime;
            this.totalSeconds = (int)getCurTime();
            this.lastSeconds = -1;
            TaskTimerBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                // Resets the colour, so red left by TimerColorChange does not carry into a new
                // count.
                bhvr.TimeText.color = this.normalColor;
            }
            OpenWindow();
            // Draws right away, so the label is correct on the frame the window opens and not only
            // from the next Tick.
            ShowTime();
        }

        /// <summary>The time label's colour as the prefab has it, used again by each BeginCount.</summary>
        private Color normalColor;

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            // Taken once the Bhvr is attached, before any TimerColorChange can turn the label red.
            this.normalColor = GetBhvr().TimeText.color;
        }

        /// <summary>Shows the time in red, as the time is running out.</summary>
        public void TimerColorChange()
        {
            TaskTimerBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                bhvr.TimeText.color = Color.red;
            }
        }

        /// <summary>Stops the timer and closes it.</summary>
        public void FinishProgress()
        {
            Hide();
        }

        /// <summary>Stops the timer and closes it.</summary>
        public void Hide()
        {
            // With the delegate cleared, a later ShowTime returns before touching the label.
            this.getCurTime = null;
            CloseWindow();
        }

        public override void Tick()
        {
            base.Tick();
            if (isActive)
            {
                ShowTime();
            }
        }

        private void ShowTime()
        {
            TaskTimerBhvr bhvr = GetBhvr();
            if (this.getCurTime == null || bhvr == null)
            {
                return;
            }
            // Negative times are shown as 0, and fractions are truncated. For example, 125.7
            // becomes 125, which shows as "02:05". D2 sets only a minimum width, so 6000 shows as
            // "100:00".
            int seconds = Mathf.Max(0, (int)this.getCurTime());
            // The label is rewritten only when the whole second changes, not on every frame.
            if (seconds != this.lastSeconds)
            {
                this.lastSeconds = seconds;
                UITools.FillLabel(bhvr.TimeText, string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60));
            }
        }
    }
    public sealed class TaskView : BhvrViewBase<TaskView, TaskBhvr>
    {
        /// <summary>
        /// The list shown. It is ELimit until ShowTask sets it, and BuildList returns no rows for
        /// ELimit.
        /// </summary>
        private TaskView.CheckType primaryCheckType = TaskView.CheckType.ELimit;

        private TaskView.CheckType secondaryCheckType = TaskView.CheckType.ELimit;

        /// <summary>
        /// Set by ShowTask and Refresh; Tick rebuilds the list once and clears it.
        /// </summary>
        private bool isDirty;

        /// <summary>
        /// True between ShowTask and CloseWindow; Tick rebuilds only while it is true.
        /// </summary>
        private bool isShown;

        /// <summary>
        /// Index of the row last handed in, or 0 after ShowTask.
        /// </summary>
        private int selectedIndex;

        /// <summary>
        /// The rows from the last build, in list order. SubmitTask indexes into this list by row
        /// number.
        /// </summary>
        private List<IEndlessDataProvider> endlessDataProviders;

        public TaskView()
        {
        }

        /// <summary>Close, the list tabs and a row's hand-in.</summary>
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(TaskBhvr.GroupKey.OnHideBtn, CloseWindow);
            // The tab's index is cast to CheckType, so the tabs must be ordered as the enum is.
            GetBhvr().RegisterMessageOneMessage(TaskBhvr.GroupKey.OnTabClick, index => ShowTask((TaskView.CheckType)index));
            GetBhvr().RegisterMessageOneMessage(TaskBhvr.GroupKey.OnSubmitTask, SubmitTask);
        }

        /// <summary>
        /// Opens the window on a list (achievements, main-line, daily or activity quests).
        /// </summary>
        public void ShowTask(TaskView.CheckType checkType)
        {
            primaryCheckType = checkType;
            selectedIndex = 0;
            isShown = true;
            isDirty = true;
            OpenWindow();
            // Any achievement tip window is closed when the list opens.
            BehaviourLocator<AchieveTipWindow, GetAchieveTipBhvr>.GetInstance().CloseWindow();
            // Calling Tick here builds the list in the same frame instead of on the next one.
            Tick();
        }

        public override void CloseWindow()
        {
            // Clearing isShown stops Tick from rebuilding while the window is closed.
            isShown = false;
            base.CloseWindow();
        }

        /// <summary>
        /// Asks for the list to be built again on the next frame, after a reply changed it.
        /// </summary>
        public void Refresh()
        {
            isDirty = true;
        }

        public override void Tick()
        {
            base.Tick();
            if (isShown && isDirty)
            {
                // Cleared before building, so the list is rebuilt at most once per Refresh.
                isDirty = false;
                endlessDataProviders = BuildList(primaryCheckType);
                GetBhvr().TaskList.SetData(endlessDataProviders);
            }
        }

        /// <summary>
        /// The rows of a list: one per achievement group, per main-line or daily quest chain, or
        /// per activity quest.
        /// </summary>
        private static List<IEndlessDataProvider> BuildList(TaskView.CheckType checkType)
        {
            List<IEndlessDataProvider> list = new List<IEndlessDataProvider>();
            // Any type without a case, such as ELimit, leaves the list empty.
            switch (checkType)
            {
                case TaskView.CheckType.EAchieve:
                    list.AddRange(AchieveCsv.Instance.GetAchieveGroups().ToArray());
                    break;
                case TaskView.CheckType.EMainQuest:
                    // The dictionary's values are copied out, so row order follows the
                    // dictionary's enumeration order.
                    list.AddRange(new List<QuestCsv.MainTask>(QuestCsv.Instance.GetMainTasks().Values).ToArray());
                    break;
                case TaskView.CheckType.EDailyQuest:
                    list.AddRange(new List<QuestCsv.DayTask>(QuestCsv.Instance.GetDayTasks().Values).ToArray());
                    break;
                case TaskView.CheckType.EActivate:
                    list.AddRange(GameContext.Quest.GetTaskByQuestType(EQuestType.EActivity).ToArray());
                    break;
            }
            return list;
        }

        /// <summary>
        /// Hands in the row's finished quest, or takes the reward of the row's finished
        /// achievement; a row with nothing finished sends nothing.
        /// </summary>
        public void SubmitTask(int index)
        {
            // The index must come from the rows of the last build, since it indexes
            // endlessDataProviders.
            selectedIndex = index;
            IEndlessDataProvider row = endlessDataProviders[index];
            CharacterQuestData.Quest quest = null;
            if (row is QuestCsv.MainTask)
            {
                // For a quest chain, only the quest currently in progress is considered.
                quest = ((QuestCsv.MainTask)row).SearchCurProcedingTask();
            }
            else if (row is QuestCsv.DayTask)
            {
                quest = ((QuestCsv.DayTask)row).SearchCurProcedingTask();
            }
            else if (row is CharacterQuestData.Quest)
            {
                quest = (CharacterQuestData.Quest)row;
            }
            else if (row is AchieveCsv.AchieveGroup)
            {
                // Only the first achievement in the group with COUNT_FINISHED is claimed per
                // click. With A in progress and B and C finished, B is sent and C waits for the
                // next click.
                foreach (AchieveCsv.AchieveData data in ((AchieveCsv.AchieveGroup)row).Achieves)
                {
                    CharacterAchieveData.Achieve achieve = GameContext.GetInstance().GetAchieveData(data.AchieveId);
                    if (achieve != null && achieve.State == ETaskState.COUNT_FINISHED)
                    {
                        ChatRequester.SubmitAchieve(achieve.AchieveId);
                        return;
                    }
                }
                // An achievement row never reaches the quest hand-in below.
                return;
            }
            // A quest is sent only if it is finished and ChatRequester allows a submission now;
            // otherwise the click does nothing.
            if (quest != null && quest.State == ETaskState.EFinish && ChatRequester.CanSubmitTask())
            {
                ChatRequester.SubmitTask(quest.TaskId);
            }
        }

        /// <summary>
        /// Tab indexes map to these members in order; ELimit means no list was chosen.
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
        /// <summary>
        /// When set, Tick copies its value into the progress bar each frame. ShowUI and HideUI
        /// clear it.
        /// </summary>
        private OperatingProgress operatingProgress;

        private int maxCount = 3;

        private float elapsedTime;

        public TelescopeView()
        {
        }

        /// <summary>
        /// Opens the window with the named telescope's overlay and gives that overlay, or null
        /// when the Bhvr has none of that name.
        /// </summary>
        public TelescopeBhvr.TelescopeParam ShowUI(string name)
        {
            TelescopeBhvr bhvr = GetBhvr();
            TelescopeBhvr.TelescopeParam shown = null;
            if (bhvr != null)
            {
                // Every overlay is toggled: only those whose Name matches stay active. If several
                // match, the last one is returned.
                foreach (TelescopeBhvr.TelescopeParam param in bhvr.Telescopes)
                {
                    bool match = param.Name == name;
                    UITools.SetActive(param.RootObj, match);
                    if (match)
                    {
                        shown = param;
                    }
                }
                // The progress bar starts hidden each time; ShowOperatingProgress shows it.
                UITools.SetActive(bhvr.ProgressBar.gameObject, false);
            }
            // Clears any earlier delegate, so Tick does not drive a bar that is now hidden.
            this.operatingProgress = null;
            OpenWindow();
            return shown;
        }

        /// <summary>Closes the window.</summary>
        public void HideUI()
        {
            this.operatingProgress = null;
            CloseWindow();
        }

        /// <summary>Shows the progress bar; it then follows operatingProgress every frame.</summary>
        public void ShowOperatingProgress(OperatingProgress operatingProgress)
        {
            this.operatingProgress = operatingProgress;
            TelescopeBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                UITools.SetActive(bhvr.ProgressBar.gameObject, true);
                // Sets the value at once, so the bar is correct before the first Tick.
                bhvr.ProgressBar.value = operatingProgress();
            }
        }

        /// <summary>Shows or hides the automatic fire sign.</summary>
        public void SetAutoFireState(bool on)
        {
            TelescopeBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                UITools.SetActive(bhvr.AutoFireObj, on);
            }
        }

        /// <summary>Shows or hides the manual fire sign.</summary>
        public void SetManualFireState(bool on)
        {
            TelescopeBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                UITools.SetActive(bhvr.ManualFireObj, on);
            }
        }

        public override void Tick()
        {
            base.Tick();
            // Polled only while the window is open and a delegate is set.
            if (isActive && this.operatingProgress != null)
            {
                GetBhvr().ProgressBar.value = this.operatingProgress();
            }
        }
    }

    public sealed class TipView : BhvrViewBase<TipView, TipBhvr>
    {
        /// <summary>
        /// World position copied from pos on the last ShowTip.
        /// </summary>
        public Vector3 tipPosition;

        public TipView()
        {
        }

        /// <summary>Shows the item's tip at pos.</summary>
        public void ShowTip(EquipItem item, Transform pos)
        {
            TipBhvr bhvr = GetBhvr();
            // A null item shows nothing. pos must not be null, because its position is read next.
            if (bhvr == null || item == null)
            {
                return;
            }
            this.tipPosition = pos.position;
            bhvr.TipRoot.position = this.tipPosition;
            // The icon sprite comes from the item's base data.
            UITools.FillSprite(bhvr.Icon, item.ItemBase.icon);
            OpenWindow();
        }
    }
    public sealed class TrainingFuncView : BhvrViewBase<TrainingFuncView, TrainingFuncBhvr>
    {
        /// <summary>
        /// The page opened last, as passed to OpenWin.
        /// </summary>
        private TrainingFuncView.FuncType funcType;

        /// <summary>
        /// Run once by OnOKClick and then cleared.
        /// </summary>
        private TrainingFuncView.OnClickCallback onClickCallback;

        public TrainingFuncView()
        {
        }

        /// <summary>
        /// OpenWin casts a value to its int to index FuncObjs, so the order of these members must
        /// match the Bhvr's FuncObjs array.
        /// </summary>
        public enum FuncType
        {
            GetWinRep,
            WeaponChange,
            Rage,
            SnipingRifleSwitch,
            UseGrenade,
            Count
        }

        public delegate void OnClickCallback();

        /// <summary>
        /// Opens the window on the function's page; its button closes the window and runs
        /// onClickCallback.
        /// </summary>
        public void OpenWin(TrainingFuncView.FuncType funcType, TrainingFuncView.OnClickCallback onClickCallback)
        {
            this.funcType = funcType;
            this.onClickCallback = onClickCallback;
            TrainingFuncBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                for (int i = 0; i < bhvr.FuncObjs.Length; i++)
                {
                    // Only the object at the function's index is active.
                    UITools.SetActive(bhvr.FuncObjs[i], i == (int)funcType);
                }
            }
            OpenWindow();
        }

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(TrainingFuncBhvr.GroupKey.OnOKClick, OnOKClick);
        }

        private void OnOKClick()
        {
            // The window is closed before the callback runs.
            CloseWindow();
            TrainingFuncView.OnClickCallback callback = this.onClickCallback;
            // The field is cleared before the call, so a callback that opens the window again with
            // a new callback keeps it, and a second click cannot run the old one again.
            this.onClickCallback = null;
            if (callback != null)
            {
                callback();
            }
        }
    }

    public sealed class TrainingGuideView : BhvrViewBase<TrainingGuideView, TrainingGuideBhvr>
    {
        private TrainingGuideView.GuideType guideType;

        public TrainingGuideView()
        {
        }

        /// <summary>
        /// OpenWin casts a value to its int to index GuideObjs. Invalid shows nothing only as long
        /// as GuideObjs has no element at its index.
        /// </summary>
        public enum GuideType
        {
            Fuck2,
            K,
            Aim,
            NewAimTraining,
            F2,
            MoveTips,
            L,
            F,
            Invalid
        }

        /// <summary>Opens the window with no guide shown.</summary>
        public void OpenWin()
        {
            OpenWin(GuideType.Invalid);
        }

        /// <summary>Opens the window showing the guide of the type.</summary>
        public void OpenWin(TrainingGuideView.GuideType guideType)
        {
            this.guideType = guideType;
            TrainingGuideBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                for (int i = 0; i < bhvr.GuideObjs.Length; i++)
                {
                    // Only the guide at the type's index is active.
                    UITools.SetActive(bhvr.GuideObjs[i], i == (int)guideType);
                }
            }
            OpenWindow();
        }

        /// <summary>Hides the guide and closes the window.</summary>
        public void CloseGuide()
        {
            // Reset before closing, so GetGuideType reports Invalid while the window is shut.
            this.guideType = GuideType.Invalid;
            CloseWindow();
        }

        /// <summary>Whether the window is open.</summary>
        public bool IsOpen()
        {
            // Reads the base window's open flag.
            return isActive;
        }

        /// <summary>The guide shown, Invalid when none.</summary>
        public TrainingGuideView.GuideType GetGuideType()
        {
            return this.guideType;
        }
    }
    public sealed class TrainingHoldView : BhvrViewBase<TrainingHoldView, TrainingHoldBhvr>
    {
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

        /// <summary>Opens the window.</summary>
        public void OpenWin()
        {
            OpenWindow();
        }

        /// <summary>Shows the right-hand rotate board.</summary>
        public void OpenRightBoard()
        {
            TrainingRotateBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                // The board is only shown here; CloseWin hides it again.
                UITools.SetActive(bhvr.RightBoard, true);
            }
        }

        /// <summary>Hides the board and closes the window.</summary>
        public void CloseWin()
        {
            TrainingRotateBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                // The board is hidden before closing, so the next OpenWin starts without it until
                // OpenRightBoard runs.
                UITools.SetActive(bhvr.RightBoard, false);
            }
            CloseWindow();
        }
    }

    public sealed class TrainingWalkView : BhvrViewBase<TrainingWalkView, TrainingWalkBhvr>
    {
        public TrainingWalkView()
        {
        }

        /// <summary>Opens the window.</summary>
        public void OpenWin()
        {
            OpenWindow();
        }

        /// <summary>Closes the window.</summary>
        public void CloseWin()
        {
            CloseWindow();
        }
    }
    public sealed class TrialBindView : BhvrViewBase<TrialBindView, TrialBindBhvr>
    {
        /// <summary>
        /// Built on first use and cached. It sorts by Timestamp in descending order, newest first.
        /// </summary>
        private static Comparison<UserAccount> accountComparison;

        /// <summary>
        /// Read from the name input by OnBind and written into the guest account by HideUI.
        /// </summary>
        public string accountName = string.Empty;

        /// <summary>
        /// Read from the password input by OnBind and written into the guest account by HideUI.
        /// </summary>
        public string accountPassword = string.Empty;

        private string accountType = "1";

        /// <summary>
        /// Set to 1 when OnBind sends the request and reset to 0 by HideUI. Only a HideUI with step
        /// 1 rewrites the account file.
        /// </summary>
        private int bindStep;

        private string channelName = "probe_official";

        public TrialBindView()
        {
        }

        /// <summary>Opens the window.</summary>
        public void ShowUI()
        {
            OpenWindow();
        }

        /// <summary>
        /// Closes the window; called when the server confirms the bind, the guest account stored on
        /// the device then becomes the bound account (newest first in the file).
        /// </summary>
        public void HideUI()
        {
            CloseWindow();
            // A close with no bind pending leaves the stored accounts as they are.
            if (bindStep != 1)
            {
                return;
            }
            bindStep = 0;
            List<UserAccount> accounts = LocalFileUtil.ReadAccountFromFile();
            // The first guest account read from the file is the one bound.
            UserAccount guest = accounts.Find(a => a.IsGuest);
            if (guest != null)
            {
                guest.Bind(EAccountSystemType.E_AccountSystemType_Self, accountName, accountPassword);
                if (accountComparison == null)
                {
                    // y is compared to x, so timestamps 100, 300, 200 sort to 300, 200, 100.
                    accountComparison = (x, y) => y.Timestamp.CompareTo(x.Timestamp);
                }
                accounts.Sort(accountComparison);
                // The file is rewritten only when a guest account was found.
                LocalFileUtil.WriteAccountsToFile(accounts);
            }
        }

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(TrialBindBhvr.GroupKey.OnBind, OnBind);
            // The close button calls CloseWindow, not HideUI, so it does not reset bindStep or
            // touch the file.
            GetBhvr().RegisterMessage(TrialBindBhvr.GroupKey.OnClose, CloseWindow);
        }

        /// <summary>Asks the server to bind the guest account to the name and password typed in.</summary>
        private void OnBind()
        {
            accountName = GetBhvr().AccountInput.value;
            accountPassword = GetBhvr().PasswordInput.value;
            // The step is set before the request, so a reply handled during the call already sees
            // a pending bind.
            bindStep = 1;
            ChatRequester.ReqBind(EAccountSystemType.E_AccountSystemType_Self, accountName, accountPassword);
        }
    }
    public sealed partial class UISystemView : BhvrViewBase<UISystemView, UISystemBhvr>
    {
        private string iapChoiceKey = "IAP_PERMANENT_CHOICE";

        public UISystemView()
        {
        }

        /// <summary>The window's Bhvr.</summary>
        public UISystemBhvr NewUI
        {
            get { return GetBhvr(); }
        }

        /// <summary>Closing the settings saves them.</summary>
        public override void CloseWindow()
        {
            // Saves only when the window is open, so closing an already closed window writes
            // nothing.
            if (isActive)
            {
                ConfigData.Instance.SaveData();
            }
            base.CloseWindow();
        }

        /// <summary>Runs when EndOfFrameIterator is done; the view has nothing left to do then.</summary>
        private void OnEndOfFrame()
        {
        }
        #region

        /// <summary>
        /// Same state machine as FinishDelayIterator, but it yields WaitForEndOfFrame and then
        /// calls OnEndOfFrame. owner must be set before it is started.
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
                        // Unity resumes the coroutine after the frame is rendered, and the next
                        // MoveNext calls the owner.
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
        /// <summary>
        /// Starts at 0 and goes up by one per call; nothing here lowers it.
        /// </summary>
        private int gameCount;

        public UnlimitGameCntView()
        {
        }

        /// <summary>Counts one more normal monster or box and shows the count.</summary>
        public void KillNormalMonsterOrRemainerBox()
        {
            // The count goes up even without a Bhvr, so the label catches up on the next call that
            // has one.
            this.gameCount++;
            UnlimitGameCntBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                UITools.FillLabel(bhvr.CountText, this.gameCount);
            }
        }
    }

    public sealed class VipFeatView : BhvrViewBase<VipFeatView, VipFeatBhvr>
    {
        private int vipLevel;

        public VipFeatView()
        {
        }

        /// <summary>
        /// Opens the list of what every VIP level gives, on the player's level.
        /// </summary>
        public override void OpenWindow()
        {
            // The level is read before the list is built, so the zoom below uses the level at the
            // time of opening.
            vipLevel = GameContext.GetInstance().GetVipLevel();
            base.OpenWindow();
            List<IEndlessDataProvider> list = new List<IEndlessDataProvider>();
            int index = 0;
            // Lists levels from 0 up to the first level with no VIP info; a gap ends the list. If
            // level 0 has no info, the list is empty.
            for (int level = 0; CSVData.CharVip.Instance.GetVIPInfoByVipLevel(level) != null; level++)
            {
                // If the player's level is past the last listed level, index stays 0 and the list
                // opens at its top. With levels 0–5 and player level 3, index is 3.
                if (level == vipLevel)
                {
                    index = list.Count;
                }
                list.Add(CSVData.CharVip.Instance.GetVIPInfoByVipLevel(level));
            }
            GetBhvr().EndlessList.SetData(list);
            // Zooms after SetData, so the index refers to the rows just set.
            GetBhvr().EndlessList.ZoomToIndex(index);
        }
    }
    public sealed class WaitingDataView : BhvrViewBase<WaitingDataView, WaitingDataBhvr>
    {
        private float elapsedTime;

        private WaitingDataView.ShowType showType;

        public WaitingDataView()
        {
        }

        public enum ShowType
        {
            EWaitData,
            ELoadRes
        }

        public enum SpriteType
        {
            ELogin,
            EHall
        }
    }
}
