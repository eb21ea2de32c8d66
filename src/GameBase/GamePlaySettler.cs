using Gameplay;

namespace GameBase
{
    /// <summary>
    /// Deal with the settlement of gameplay
    /// </summary>
    public class GamePlaySettler : Actor, ObNPMemberBase
    {
        /// <summary>
        /// Single reachable settler. It is set in Initialize and cleared in Destroy.
        /// </summary>
        private static GamePlaySettler sInstance;
        /// <summary>
        /// Get the GamePlaySettler
        /// </summary>
        public static GamePlaySettler Instance
        {
            get
            {
                return GamePlaySettler.sInstance;
            }
        }
        /// <summary>
        /// Determine wheather succeed
        /// </summary>
        private bool mSucceed;
        /// <summary>
        /// The countdown before the settlement is reported
        /// </summary>
        private float mSettleTimer = -1f;
        /// <summary>
        /// Determinet wheather is over
        /// </summary>
        private bool mIsOver;
        /// <summary>
        /// Get whether is over
        /// </summary>
        public bool IsOver
        {
            get
            {
                return this.mIsOver;
            }
            set
            {
                this.mIsOver = value;
            }
        }

        /// <summary>
        /// IsOver is reset on each initialize, so a reused settler starts in the not-over state.
        /// </summary>
        public override void Initialize()
        {
            GamePlaySettler.sInstance = this;
            this.IsOver = false;
        }

        /// <summary>
        /// Destroy the settler
        /// </summary>
        public override void Destroy()
        {
            GamePlaySettler.sInstance = null;
            base.Destroy();
        }

        /// <summary>
        /// Determine whether succeeded
        /// </summary>
        public bool IsSucceed
        {
            get { return this.mSucceed; }
        }

        /// <summary>
        /// Do the settle
        /// </summary>
        /// <param name="succeed">is succeed</param>
        /// <param name="time">the time</param>
        public void Settle(bool succeed, float time)
        {
            // Marks the game over at once, but the result is reported only when the timer runs
            // out.
            this.IsOver = true;
            mSucceed = succeed;
            // Replaces any countdown already running, so a second Settle call restarts the delay.
            SetTimer(time);
        }

        /// <summary>
        /// Set Timer
        /// </summary>
        /// <param name="time">the time</param>
        private void SetTimer(float time)
        {
            this.mSettleTimer = time;
        }

        /// <summary>
        /// Update
        /// </summary>
        public void Update()
        {
            // The countdown runs on real delta time, so it keeps the same real-time length
            // whatever the game time rate is.
            if (mSettleTimer >= 0)
            {
                this.mSettleTimer -= TimeSource.CalculateRealDeltaTime();
                
                if (this.mSettleTimer <= 0)
                {
                    // Parked at a large value after firing, so the report is not sent again on the
                    // next frame.
                    this.mSettleTimer = 9999;
                    OnTimerExpired();
                }
            }
        }

        private void OnTimerExpired()
        {
            ReportResult(mSucceed);
        }

        /// <summary>
        /// Report the settlement according to the outland type
        /// </summary>
        /// <param name="succeed">is succeed</param>
        private void ReportResult(bool succeed)
        {
            // The exit is reported for every type; the other reports depend on the outland type.
            // Types not listed here report nothing more.
            GamePlay gamePlay;
            gamePlay = GamePlay.Instance;
            // How the level ended goes first, so the record that follows is settled by it.
            ChatRequester.ReportOutlandExit(gamePlay.OutlandInfo.OutlandID, succeed ? OutlandExitType.OET_Success : OutlandExitType.OET_Falied);
            if ((int)gamePlay.OutlandInfo.GetOutlandType() == (int)EOutlandType.EOutlandType_Normal ||
                (int)gamePlay.OutlandInfo.GetOutlandType() == (int)EOutlandType.EOutlandType_Elite)
            {
                if (succeed)
                {
                    // The newbie guide is advanced only while it is still unfinished.
                    if (!NewbieGuide.Instance.IsFinish)
                    {
                        NewbieGuide.Instance.PostNextStep(StringTable.Get(41718));
                    }
                    CounterTrigger.Instance.FinishFBEvent((int)GamePlay.Instance.OutlandInfo.GetOutlandType(), 1U);
                    // The game log is sent only for outland types the outland table allows.
                    if (CSVData.Outland.Instance.CanSendGLog(GamePlay.Instance.OutlandInfo.GetOutlandType()))
                    {
                        ChatRequester.SendGameLog();
                    }
                    GameStatistic.Instance.SendToServer_NormalOutlandFinsihSucceed();
                }
                else
                {
                    GameStatistic.Instance.SendToServer_NormalOutlandFinishFail();
                }
            }
            else if ((int)gamePlay.OutlandInfo.GetOutlandType() == (int)EOutlandType.EOutlandType_Endless)
            {
                CounterTrigger.Instance.FinishFBEvent((int)GamePlay.Instance.OutlandInfo.GetOutlandType(), 1U);
                int score;
                // The total endless score is read from statistics before the exit is sent.
                score = GameStatistic.Instance.GetStatData_Int(StatType.EndlessScore, StatGainType.Total);
                CounterTrigger.Instance.EndlessFbScore((uint)score);
                // The rounds and the score of the run are reported for its reward, then the exit.
                GameStatistic.Instance.SendToServer_EndlessOutlandReward();
                GameStatistic.Instance.SendToServer_EndlessOutlandExit();
            }
            else if ((int)gamePlay.OutlandInfo.GetOutlandType() == (int)EOutlandType.EOutlandType_Hunting)
            {
                // Hunting reports both success and failure through the same call.
                GameStatistic.Instance.HuntingSendStatCost(succeed);
            }
            else if ((int)gamePlay.OutlandInfo.GetOutlandType() == (int)EOutlandType.EOutlandType_Activity)
            {
                if (succeed)
                {
                    CounterTrigger.Instance.FinishFBEvent((int)GamePlay.Instance.OutlandInfo.GetOutlandType(), 1U);
                }
                // Activity returns to the hall whether or not it succeeded. Only success counts
                // the event.
                GameFlow.ReturnToHall();
            }
            else if ((int)gamePlay.OutlandInfo.GetOutlandType() == (int)EOutlandType.EOutlandType_Arena)
            {
                // Arena flags the hall post-show and syncs counters before returning to the hall.
                UISystem.GameHallPostShowManager.Instance.SetPostShow(UISystem.GameHallPostShowManager.WinType.Arena, true);
                CounterTrigger.SynServerHandleCounter();
                GameFlow.ReturnToHall();
            }
            else if ((int)gamePlay.OutlandInfo.GetOutlandType() == (int)EOutlandType.EOutlandType_Newbie)
            {
                if ((int)GamePlay.Instance.OutlandInfo.GetOutlandType() == (int)EOutlandType.EOutlandType_Newbie)
                {
                    // The game context may be missing at this point. Resetting newbie state is
                    // skipped then.
                    if (GameContext.GetInstance() != null)
                    {
                        GameContext.GetInstance().ResetNewbieState();
                    }
                    // Both newbie tags are set to 1 on exit from the newbie outland, whatever the
                    // outcome.
                    ChatRequester.SetPlayerInfoTag(EPlayerInfoTag.NewbieGuide, 1UL);
                    ChatRequester.SetPlayerInfoTag(EPlayerInfoTag.NewbieOutland, 1UL);
                }
                if (!NewbieGuide.Instance.IsFinish)
                {
                    NewbieGuide.Instance.PostNextStep(StringTable.Get(41718));
                }
                GameFlow.ReturnToHall();
            }
        }
    }
#pragma warning restore 0168 // variable declared but not used.
#pragma warning restore 0219 // variable assigned but not used.
#pragma warning restore 0414 // private field assigned but not used.
}
