/*
 * Defines one step of a guide. A step holds the condition and optional sub-condition that let its
 * guider move into it, the guider that owns it, its slot in that guider's array, and the steps
 * that may follow it. CheckCondition matches a raised trigger against the step's own condition.
 * IntoState and ExitState are hooks that subclasses override to drive the UI. GuideStateBase gives
 * each concrete step type one lazily created shared object, so every reference to a step type
 * returns that same object.
 */
using System.Collections.Generic;
using System;
using A;
using UISystem;

namespace GameGuide
{
    //=========================================================================
    // Class: GuideState
    //=========================================================================
    public class GuideState
    {
        /// <summary>
        /// Owner and Index are filled in by the Guider constructor, which sets Index to this
        /// state's slot in its mStates array.
        /// </summary>
        public Guider Owner;
        public int Index;
        //指向下一阶段状态的union(这里为了支持一个状态跳转到多个状态所以用了List)
        public List<GuideState> PostStates;

        protected GuideCondition mCondition;
        /// <summary>
        /// When null, any sub-condition matches. Otherwise the value passed with a trigger is
        /// compared with Equals, for example typeof(GameHallWin) against typeof(GameHallWin).
        /// </summary>
        protected object mSubCondition;

        protected bool mIsAutoSaveStep;

        public GuideState()
        {
            PostStates  = new List<GuideState> ();
            // Starts from ClientDef.IsOnlineOnly, and subclass constructors may overwrite it after
            // this runs.
            mIsAutoSaveStep = ClientDef.IsOnlineOnly;
        }

        #region ambil dan atur
        public bool IsAutoSaveStep
        {
            get { return mIsAutoSaveStep; }
        }
        #endregion

        #region metode komunal
        public virtual bool CheckCondition(GuideCondition condition, object subCondition)
        {
            // A state whose condition is Default accepts every trigger, whatever sub-condition
            // comes with it.
            if (mCondition == GuideCondition.Default)
                return true;

            if (mCondition == condition)
            {
                if (mSubCondition == null)
                {
                    return true;
                }
                else
                {
                    if (mSubCondition.Equals (subCondition))
                        return true;
                    else
                        return false;
                }
            }
            return false;
             
        }

        public virtual void IntoState(bool isRestore)
        {

        }

        public virtual void ExitState()
        {
        }
        #endregion
    }

    //=========================================================================
    //           Template Class: GuideStateBase
    //=========================================================================
    public class GuideStateBase<State> : GuideState where State : GuideState
    {
        /// <summary>
        /// Static fields are per constructed generic type, so each State type gets its own cached
        /// object.
        /// </summary>
        static State mInstance;

        public static State Instance
        {
            get
            {
                if(mInstance == null)
                    mInstance = (Activator.CreateInstance(typeof(State)) as State);

                return mInstance;
            }
        }
    }
}
