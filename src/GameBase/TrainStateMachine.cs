using System;
using System.Collections.Generic;
using UISystem;

namespace GameBase
{
    /// <summary>
    /// Runs the in-level tutorial: one TrainState at a time, made from the ETrainState name
    /// (AimTrainState for Aim). A state without a class (the Wait states, None) leaves the machine
    /// idle until the level logic enters the next one. It also keeps the windows the tutorial has
    /// made translucent, and makes them opaque again when it is destroyed.
    /// </summary>
    public class TrainStateMachine : Actor
    {
        private TrainState mCurState;
        private ETrainState mCurStateType = ETrainState.None;
        private List<Type> mTranWins = new List<Type>();

        /// <summary>
        /// Leaves the current step and starts the given one; false when that step has no class.
        /// </summary>
        public bool IntoState(ETrainState state)
        {
            TrainState old = mCurState;
            mCurState = null;
            mCurStateType = state;
            if (old != null)
            {
                old.Exit();
            }
            // Exit may already have moved the machine on.
            if (mCurStateType != state || mCurState != null)
            {
                return true;
            }

            Type type = Type.GetType("GameBase." + state + "TrainState");
            if (type == null || !typeof(TrainState).IsAssignableFrom(type))
            {
                return false;
            }
            TrainState next = (TrainState)Activator.CreateInstance(type);
            next.Init(this, state);
            mCurState = next;
            next.Into();
            return true;
        }

        public void AddTranWin(Type[] types)
        {
            foreach (Type type in types)
            {
                if (!mTranWins.Contains(type))
                {
                    mTranWins.Add(type);
                }
            }
        }

        public void RemoveTranWin(Type[] types)
        {
            foreach (Type type in types)
            {
                mTranWins.Remove(type);
            }
        }

        public void Update()
        {
            if (mCurState != null)
            {
                mCurState.Tick();
            }
        }

        public override void Destroy()
        {
            if (mCurState != null)
            {
                mCurState.OnUninit();
                mCurState = null;
            }
            if (mTranWins.Count > 0)
            {
                UIManager.Opaque(mTranWins.ToArray());
                mTranWins.Clear();
            }
            base.Destroy();
        }
    }
}
