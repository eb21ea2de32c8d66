/*
 * Defines the behaviour shared by game play targets. Generate builds a target from its id: the
 * id's high byte picks a target type whose name is the class to create, and that class then reads
 * its row from the target table. Start, Tick, Finish, Succeed and Fail drive a target's life and
 * call the virtual On hooks. Succeed and Fail also update the finish view, report the result to
 * the level's outland logic at end of frame, and switch the game play to NullTarget. A UI timer
 * switches the task views with Trans and later back with Opaque. Goal text comes from either a
 * message id or a static text type.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using CSVData;
using UISystem;
using GameBase;
using Gameplay;

namespace GamePlayTarget
{
    public class BaseTarget
    {
        /// <summary>
        /// The target id
        /// </summary>
        protected int mTargetId;

        /// <summary>
        /// The panel showing the round text
        /// </summary>
        private TargetShowPanel targetShowWin;

        /// <summary>
        /// The target type
        /// </summary>
        protected GamePlayTargetType mTargetType;

        /// <summary>
        /// The owner game play
        /// </summary>
        protected GameBase.GamePlay mGamePlay;

        /// <summary>
        /// The goal text id from the message table
        /// </summary>
        protected int mGoalTextId;

        /// <summary>
        /// The goal text id from the static text
        /// </summary>
        protected StaticText.TextType mGoalTextId_Static;

        /// <summary>
        /// The goal text
        /// </summary>
        protected string mGoadText;

        /// <summary>
        /// The UI timer
        /// </summary>
        private float mUITimer;

        /// <summary>
        /// Get The target with specification
        /// </summary>
        /// <param name="targetId">Target Id</param>
        public static BaseTarget Generate(int targetId)
        {
            // Non-positive ids never name a target, so they return null without loading the table.
            if (targetId <= 0)
            {
                return null;
            }

            CSVTable csvTable;
            csvTable = CSVTableBundle.Load("gameplay_target");
            if (!csvTable.IsExistKey<int>(targetId))
            {
                return null;
            }

            GamePlayTargetType targetType;
            // The top 8 bits of the id give the type; for example 0x03000005 >> 24 is 3.
            targetType = (GamePlayTargetType)(targetId >> 24);
            // Null and Count themselves, and anything outside them, are rejected.
            if ((int)targetType <= (int)GamePlayTargetType.Null ||
                (int)targetType >= (int)GamePlayTargetType.Count)
            {
                return null;
            }

            string name;
            // The class is found by name, so every in-range type value needs a BaseTarget subclass
            // of exactly that name in this namespace, with a parameterless constructor.
            name = "GamePlayTarget." + targetType.ToString();
            BaseTarget tar;
            // Type.GetType with a namespace-qualified name searches only the calling assembly and
            // the core library, so the subclass must live in this assembly.
            tar = (BaseTarget)Activator.CreateInstance(Type.GetType(name));
            if (tar != null)
            {
                tar.mTargetId = targetId;
                tar.mTargetType = targetType;
                // Id and type are set before LoadStaticData, so the subclass can use them while
                // reading its row.
                tar.LoadStaticData(csvTable);
            }
            return tar;
        }

        /// <summary>
        /// The target id
        /// </summary>
        public int TargetId
        {
            get { return this.mTargetId; }
            set { this.mTargetId = value; }
        }

        /// <summary>
        /// Change the owner
        /// </summary>
        /// <param name="gamePlay">the new game play owner</param>
        public void SetOwner(GameBase.GamePlay gamePlay)
        {
            // Start, Succeed, Fail, ShowRoundText and GetGoadText read the owner, so it must be
            // set before any of them runs.
            this.mGamePlay = gamePlay;
        }

        /// <summary>
        /// Turn to normal state
        /// </summary>
        /// <param name="time">trans time</param>
        private void SetUITimer(float time)
        {
            this.mUITimer = time;
            // Only a positive time starts the countdown; zero or negative leaves the task views
            // untouched and Tick ignores the timer.
            if (this.mUITimer > 0.00000000f)
            {
                this.TranUI();
            }
        }

        /// <summary>
        /// Clear the UI timer
        /// </summary>
        private void ClearUITimer()
        {
            // Restores opacity only while a countdown is still running. If the timer already ran
            // out, OnUITimer has already done it.
            if (this.mUITimer > 0.00000000f)
            {
                this.mUITimer = 0.00000000f;
                this.OpaqueUI();
            }
        }

        private void OnUITimer()
        {
            this.OpaqueUI();
        }

        /// <summary>
        /// Target start
        /// </summary>
        public void Start()
        {
            this.OnStart();
            // OnStart runs first, so subclass setup happens before TranUI switches the task views.
            // The duration comes from TaskTargetShowBhvr.ShowTime.
            this.SetUITimer(BehaviourLocator<TaskTargetShowView, TaskTargetShowBhvr>.GetInstance().GetBhvr().ShowTime);
            // NullTarget stops here, after the timer has been set. TranUI and OpaqueUI skip the
            // NullTarget singleton, so for it the timer only counts down.
            if (this is NullTarget)
            {
                return;
            }
            // The show panel is looked up once per target and cached; ShowRoundText does nothing
            // until this has happened.
            if (this.targetShowWin == null)
            {
                this.targetShowWin = BehaviourLocator<TargetShowPanel, TargetShowBhvr>.GetInstance();
            }
            if ((int)this.mGamePlay.OutlandInfo.GetOutlandType() == (int)EOutlandType.EOutlandType_Endless)
            {
                bool flag;
                // Round UI appears only when the round counter is not above the main pawn's
                // hunting record tag. Round 20 then pops the title message, while round 21 shows
                // the begin text.
                flag = (SecureInt.ToInt(this.mGamePlay.RoundCounter) > PlayerController.TheController.MainPawn.GetTag(Pawn.PawnTag.PAWN_TAG_HUNTING_MONSTERRECORD));
                if (!flag)
                {
                    if (SecureInt.ToInt(this.mGamePlay.RoundCounter) % 10 == 0)
                    {
                        // SendMessage with DontRequireReceiver raises no error when no component
                        // handles PopTargetTitle.
                        BehaviourLocator<HPWindow, HPBhvr>.GetInstance().GetBhvr().PopBonusText.SendMessage("PopTargetTitle", SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        this.ShowRoundText(StaticText.TextType.TextType_EndlessTargetBegin);
                    }
                }
            }
        }

        /// <summary>
        /// Task window tran to normal state
        /// </summary>
        private void TranUI()
        {
            if (this != NullTarget.Instance)
            {
                UIManager.Trans(new Type[]
                {
                    typeof(TaskCounterView),
                    typeof(TaskProgressbarView),
                    typeof(TaskTimerView),
                    typeof(TaskGoalTextView)
                });
            }
        }

        /// <summary>
        /// Task window tran to opaque state
        /// </summary>
        private void OpaqueUI()
        {
            if (this != NullTarget.Instance)
            {
                UIManager.Opaque(new Type[]
                {
                    typeof(TaskCounterView),
                    typeof(TaskProgressbarView),
                    typeof(TaskTimerView),
                    typeof(TaskGoalTextView)
                });
            }
        }

        /// <summary>
        /// Check the UI status, and update at each loop
        /// </summary>
        public void Tick()
        {
            // The subclass tick runs first, then the countdown.
            this.OnTick();
            if (this.mUITimer > 0.00000000f)
            {
                this.mUITimer -= TimeSource.CalculateDeltaTime(false);
                if (this.mUITimer <= 0.00000000f)
                {
                    // Clamping to 0 makes ClearUITimer treat the countdown as finished, so opacity
                    // is not restored a second time.
                    this.mUITimer = 0.00000000f;
                    this.OnUITimer();
                }
            }
        }

        /// <summary>
        /// Target quit
        /// </summary>
        public void Finish()
        {
            // Goal text and timer are cleared before OnFinish, so the hook runs with no goal text
            // and the views opaque.
            this.ClearGoadText();
            this.ClearUITimer();
            this.OnFinish();
        }

        /// <summary>
        /// target succeeded
        /// </summary>
        public void Succeed()
        {
            this.ClearGoadText();
            TaskFinishView taskFinishBhvr;
            taskFinishBhvr = BehaviourLocator<TaskFinishView, TaskFinishBhvr>.GetInstance();
            if (taskFinishBhvr != null)
            {
                taskFinishBhvr.FinishTask(true);
            }
            this.OnSucceed();
            bool flag;
            // The result is reported only for a real target whose round counter is not above the
            // hunting record tag.
            flag = !(this is NullTarget);
            bool flag2;
            flag2 = SecureInt.GreaterThan(this.mGamePlay.RoundCounter, SecureInt.FromInt(PlayerController.TheController.MainPawn.GetTag(Pawn.PawnTag.PAWN_TAG_HUNTING_MONSTERRECORD)));
            // A round above the tag suppresses the report; otherwise the tag is reset to 0.
            if (flag2)
            {
                flag = false;
            }
            else
            {
                PlayerController.TheController.MainPawn.SetTag(Pawn.PawnTag.PAWN_TAG_HUNTING_MONSTERRECORD, 0);
            }
            if (flag)
            {
                if (PlayerController.TheController.MainPawn.PawnState.CurState == PawnState.EPawnState.Hurt1)
                {
                    // A main pawn still in Hurt1 is taken out of that state before the report.
                    PlayerController.TheController.MainPawn.PawnState.LeaveState(PawnState.EPawnState.Hurt1);
                }
                Coroutine coroutine;
                // The coroutine runs on the game play at end of frame, after SetTarget below has
                // switched in NullTarget. It reads this object's own id, so the switch does not
                // change what is reported.
                coroutine = this.mGamePlay.StartCoroutine(this.InjectTargetFinish(true));
            }
            this.mGamePlay.SetTarget(NullTarget.Instance);
            // For outland type 9, a round not above the tag shows the complete text. Otherwise,
            // rounds ending in 0 or 2 (such as 20 or 12) stop here, and other rounds, such as 13,
            // run the next endless target action.
            if ((int)this.mGamePlay.OutlandInfo.GetOutlandType() == 9)
            {
                if (!flag2)
                {
                    this.ShowRoundText(StaticText.TextType.TextType_EndlessTargetComplete);
                    BehaviourLocator<TargetShowPanel, TargetShowBhvr>.GetInstance().IsVisible = true;
                }
                else
                {
                    if (SecureInt.ToInt(this.mGamePlay.RoundCounter) % 10 == 0 || SecureInt.ToInt(this.mGamePlay.RoundCounter) % 10 == 2)
                    {
                        return;
                    }
                    SetEndlessTargetAction setEndlessTargetAction;
                    setEndlessTargetAction = SetEndlessTargetAction.GenerateAction();
                    setEndlessTargetAction.Do();
                }
            }
        }

        /// <summary>
        /// Show the message in the round text
        /// </summary>
        /// <param name="textType">The text type</param>
        private void ShowRoundText(StaticText.TextType textType)
        {
            // Without a cached panel, which Start only sets for targets other than NullTarget, no
            // text is shown.
            if (this.targetShowWin == null)
            {
                return;
            }
            MessageInfo info;
            info = new MessageInfo();
            info.Param1 = StaticText.LoadKey(textType);
            info.FontIndex = 0;
            info.Type = 2L;
            object[] array;
            array = new object[1];
            // The round counter is passed as the only format argument of the loaded text.
            array[0] = this.mGamePlay.RoundCounter;
            this.targetShowWin.ShowTargetMsg(info, array, true);
        }

        /// <summary>
        /// the target failed to finish
        /// </summary>
        public void Fail()
        {
            this.ClearGoadText();
            TaskFinishView taskFinishBhvr;
            taskFinishBhvr = BehaviourLocator<TaskFinishView, TaskFinishBhvr>.GetInstance();
            if (taskFinishBhvr != null)
            {
                taskFinishBhvr.FinishTask(false);
            }
            this.OnFail();
            Coroutine coroutine;
            // Unlike Succeed, failure always reports, with no NullTarget or round check, and
            // always switches the game play to NullTarget.
            coroutine = this.mGamePlay.StartCoroutine(this.InjectTargetFinish(false));
            this.mGamePlay.SetTarget(NullTarget.Instance);
        }

        /// <summary>
        /// Let the game play wait for the player's revive
        /// </summary>
        /// <param name="dieType">The die type</param>
        public void WaitRevive(DieType dieType)
        {
            GameBase.GamePlay gamePlay;
            // Uses the global GamePlay instance, not mGamePlay; without an instance the call does
            // nothing.
            gamePlay  = GameBase.GamePlay.Instance;
            if (gamePlay != null)
            {
                gamePlay.WaitRevive(RevivePanel.ReviveType.Counter, dieType);
            }
        }

        /// <summary>
        /// Finish the revive
        /// </summary>
        /// <param name="revived">Whether revived</param>
        public void FinishRevive(bool revived)
        {
            // FinishRevive and FinishPlayerRevived only forward to the subclass hooks.
            this.OnRevive(revived);
        }

        /// <summary>
        /// The player has been revived
        /// </summary>
        public void FinishPlayerRevived()
        {
            this.OnPlayerRevived();
        }

        /// <summary>
        /// Send the finish message to the game play level
        /// </summary>
        /// <param name="succeed">Whether the target succeeded</param>
        private IEnumerator InjectTargetFinish(bool succeed)
        {
            // The injection happens after the rest of the frame has run, including the SetTarget
            // call that follows StartCoroutine.
            yield return new WaitForEndOfFrame();
            // The result is reported twice: keyed by target id, then by the current round number.
            this.mGamePlay.GameLevel.GetObj().OutlandLogicHost.InjectTargetFinishById(this.mTargetId, succeed);
            this.mGamePlay.GameLevel.GetObj().OutlandLogicHost.InjectTargetFinishByNum(SecureInt.ToInt(this.mGamePlay.RoundCounter), succeed);
            yield break;
        }

        /// <summary>
        /// Set the goal text
        /// </summary>
        /// <param name="textId"></param>
        protected virtual void SetGoadText(int textId)
        {
            // While the hunting record tag is nonzero, the goal text is left as it was.
            if (PlayerController.TheController.MainPawn.GetTag(Pawn.PawnTag.PAWN_TAG_HUNTING_MONSTERRECORD) != 0)
            {
                return;
            }
            this.mGoalTextId = textId;
            // The static type is reset so that GetGoadText takes the message-table path.
            this.mGoalTextId_Static = StaticText.TextType.TextType_invalid;
            MessageInfo messageInfoById;
            messageInfoById = MessageData.Instance.GetMessageInfoById(textId);
            // mGoadText keeps a localized copy, but GetGoadText rebuilds the text from the ids
            // instead of reading it.
            this.mGoadText = Localization.Get(messageInfoById.Param1);
            TaskGoalTextView taskGoalTextBhvr;
            taskGoalTextBhvr = BehaviourLocator<TaskGoalTextView, TaskGoalTextBhvr>.GetInstance();
            if (taskGoalTextBhvr != null)
            {
                taskGoalTextBhvr.SetTaskText(this.mTargetType, textId, StaticText.TextType.TextType_invalid);
            }
        }

        /// <summary>
        /// Set the goal text
        /// </summary>
        /// <param name="textId"></param>
        protected virtual void SetGoadText(StaticText.TextType textId)
        {
            if (PlayerController.TheController.MainPawn.GetTag(Pawn.PawnTag.PAWN_TAG_HUNTING_MONSTERRECORD) != 0)
            {
                return;
            }
            this.mGoalTextId_Static = textId;
            // Zeroing the message id makes GetGoadText use the static text.
            this.mGoalTextId = 0;
            this.mGoadText = StaticText.LoadString(this.mGoalTextId_Static);
            TaskGoalTextView taskGoalTextBhvr;
            taskGoalTextBhvr = BehaviourLocator<TaskGoalTextView, TaskGoalTextBhvr>.GetInstance();
            if (taskGoalTextBhvr != null)
            {
                taskGoalTextBhvr.SetTaskText(this.mTargetType, 0, textId);
            }
        }

        /// <summary>
        /// Clear the goal text
        /// </summary>
        protected void ClearGoadText()
        {
            // With both ids reset, GetGoadText returns an empty string; mGoadText itself is not
            // cleared.
            this.mGoalTextId = 0;
            this.mGoalTextId_Static = StaticText.TextType.TextType_invalid;
            TaskGoalTextView taskGoalTextBhvr;
            taskGoalTextBhvr = BehaviourLocator<TaskGoalTextView, TaskGoalTextBhvr>.GetInstance();
            if (taskGoalTextBhvr != null)
            {
                taskGoalTextBhvr.ClearTaskText();
            }
        }

        public virtual string GetGoadText()
        {
            if (this.mGoalTextId == 0 && this.mGoalTextId_Static == StaticText.TextType.TextType_invalid)
            {
                return string.Empty;
            }
            string a;
            a = string.Empty;
            // A nonzero message id takes priority over the static type.
            if (this.mGoalTextId != 0)
            {
                MessageInfo messageInfoById;
                messageInfoById = MessageData.Instance.GetMessageInfoById(this.mGoalTextId);
                a = Localization.Get(messageInfoById.Param1);
            }
            else
            {
                a = StaticText.LoadString(this.mGoalTextId_Static);
            }
            // Boss and escort targets fill the text's {0} placeholder; "Defeat {0}" with a boss
            // name yields "Defeat " followed by that name. In rob outlands the name is the cached
            // boss's, or empty when no boss is cached.
            if (this is KillBossTarget)
            {
                if ((int)mGamePlay.OutlandInfo.GetOutlandType() == (int)EOutlandType.EOutlandType_Rob)
                {
                    string name;
                    name = string.Empty;
                    if (mGamePlay.GamePlayDBCache.Boss != null)
                    {
                        name = mGamePlay.GamePlayDBCache.Boss.BossName;
                    }

                    return string.Format(a, name);
                }
                else
                {
                    string changeVaule;
                    changeVaule = (this as KillBossTarget).GetTargetName();
                    return string.Format(a, changeVaule);
                }
            }
            else
            {
                if (this is EscortTarget)
                {
                    EscortTarget my;
                    my = (this as EscortTarget);
                    // The escorted AI's nickname fills the placeholder.
                    return string.Format(a, my.EscortedAI.NickName);
                }
            }
            // Other targets return the text unformatted.
            return a;
        }

        /// <summary>
        /// Load static data
        /// </summary>
        /// <param name="targetT"></param>
        protected virtual void LoadStaticData(CSVTable targetT)
        {
        }

        /// <summary>
        /// Action when onstart
        /// </summary>
        protected virtual void OnStart()
        {
        }

        /// <summary>
        /// Action at each tick
        /// </summary>
        protected virtual void OnTick()
        {
        }

        /// <summary>
        /// the action when quit
        /// </summary>
        protected virtual void OnFinish()
        {
        }

        /// <summary>
        /// the action when succeeded
        /// </summary>
        protected virtual void OnSucceed()
        {
        }

        /// <summary>
        /// the action when failed
        /// </summary>
        protected virtual void OnFail()
        {
        }

        /// <summary>
        /// Called through FinishRevive with whether the player was revived; empty by default.
        /// </summary>
        protected virtual void OnRevive(bool revived)
        {
        }

        /// <summary>
        /// Called through FinishPlayerRevived; empty by default.
        /// </summary>
        protected virtual void OnPlayerRevived()
        {
        }
    }
}
#pragma warning disable 0219 // variable assigned but not used.
#pragma warning disable 0168 // variable declared but not used.
