namespace GameBase
{
    /// <summary>
    /// One step of the in-level tutorial. The machine calls Into when the step starts, Tick every
    /// frame, Exit when it moves on and OnUninit when the tutorial is torn down mid-step.
    /// </summary>
    public class TrainState
    {
        protected TrainStateMachine mMachine;
        protected ETrainState mState;

        public TrainState()
        {
        }

        /// <summary>
        /// Called by the machine before Into.
        /// </summary>
        public void Init(TrainStateMachine machine, ETrainState state)
        {
            mMachine = machine;
            mState = state;
        }

        public virtual void Into()
        {
        }

        public virtual void Tick()
        {
        }

        public virtual void Exit()
        {
        }

        public virtual void OnUninit()
        {
        }

        /// <summary>
        /// Moves the tutorial to another step.
        /// </summary>
        protected void GotoState(ETrainState state)
        {
            mMachine.IntoState(state);
        }

        /// <summary>
        /// Tells the level logic that this step is finished (TraningStateFinishEvent).
        /// </summary>
        protected void InjeceFinishEvent()
        {
            mMachine.GameLevel.GetSwitchCenter().SimpleEventHost.InjectSimpleEvent<TraningStateFinishEvent>(new object[] { (int)mState });
        }
    }
}
