/*
 * Runs one linear guide as a step machine over a GuideState array that Load fills. The constructor
 * calls Load, links each state to the next one, then resets CurStep to -1, which means not
 * started. CurStep is set from server data by ReceiveGuideData. TriggerCondition advances it when
 * a following state's condition matches, and SetFinish pushes it to the array length, which marks
 * the guide finished. Progress goes to the server through SaveStep under this guider's tag.
 */
using System;
using GameBhv;
using A;
using UnityEngine;
using GameGuide;
using GameGuide.Newbie;
using GameGuide.SelectProp;
using GameGuide.Mercenary;


namespace GameGuide
{
    public class Guider
    {
        protected EPlayerStateTag mTag;
        //序列父子关系的状态状态 注意：PostState的index必须大于Owner的index
        protected GuideState[] mStates;

        bool mIsEnable;

        public Guider()
        {
            mIsEnable = false;

            // Load is a virtual call made before the derived constructor body runs, so it must
            // fill mStates without relying on anything that body sets. The loop below reads
            // mStates.Length.
            Load ();
            for (int i = 0; i < mStates.Length; ++i)
            {
                mStates[i].Owner = this;
                mStates[i].Index = i;

                // The last state gets no successor. With 5 states, 0→1→2→3→4 and state 4 has an
                // empty PostStates.
                if(i != (mStates.Length - 1))
                    mStates[i].PostStates.Add (mStates[i+1]);
            }

            ResetData ();
        }

        #region kepemilikan
        public int CurStep
        {
            get;
            set;
        }

        public bool IsWorking
        {
            // For example, with 5 states this is true only for CurStep 0 to 4 while mIsEnable is
            // set.
            get { return (mIsEnable && CurStep >= 0 && CurStep < mStates.Length); }
        }

        public bool IsFinish
        {
            // True once CurStep reaches the array length, or whenever mIsEnable is false.
            get { return (CurStep >= mStates.Length || false == mIsEnable); }
        }
        #endregion

        #region metode yang dilindungi
        protected virtual void Load()
        {
        }

        protected virtual void OnReset()
        {

        }


        #endregion

        #region metode umum
        public void ResetData()
        {
            // -1 keeps IsWorking false until CurStep is set inside the array.
            CurStep = -1;
            OnReset ();
        }

        public void Pause()
        {
            // The lower bound is exclusive, so step 0 (the empty Start state) is skipped as well
            // as -1.
            if (0 < CurStep && CurStep < mStates.Length)
            {
                GuideMaskBhvr.Instance.Pause();
                GuideBhvr.Instance.Pause();
            } 
        }

		public void Resume()
        {
            if (0 < CurStep && CurStep < mStates.Length)
            {
                // isRestore true tells the state it is being re-entered after a pause, not reached
                // by a trigger.
                mStates[CurStep].IntoState(true);
            } 
        }

        public void SetFinish()
        {
            if (IsWorking)
            {
                mStates[CurStep].ExitState();
            }

            // Setting CurStep to the length makes IsWorking false and IsFinish true, and that same
            // value is what gets saved.
            CurStep = mStates.Length;
            SaveStep (CurStep);
        }

        public void TriggerCondition(GuideCondition condition, object subCondition)
        {
            if (IsWorking)
            {
                // Every follow-on state is checked. A match exits the current state, jumps CurStep
                // to the matched state's Index, and enters it with isRestore false.
                foreach (var state in mStates[CurStep].PostStates)
                {
                    if (state.CheckCondition (condition, subCondition))
                    {
                        mStates[CurStep].ExitState ();

                        CurStep = state.Index;
                        state.IntoState (false);
                        // Only states flagged for auto-save send the new step to the server here.
                        if (state.IsAutoSaveStep)
                            SaveStep (CurStep);
                    }
                }
            }
        }
        #endregion

        #region sistem penyimpanan
        int GetStateStep(Type type)
        {
            for (int i = 0; i < mStates.Length; ++i)
            {
                if (mStates[i].GetType () == type)
                {
                    return i;
                }
            }
            // Returns the index of the first state whose exact runtime type matches, or 0 when
            // none does.
            return 0;
        }
        public void SaveStep(int step)
        {
            RequestSetGuideData msg = new RequestSetGuideData ();
            // The tag and step are narrowed to ushort and uint to fit the message fields.
            msg.mValue.mTag = (ushort)mTag;
            msg.mValue.mStateValue = (uint)step;

            NetSystem.SendNetMessage (msg);
        }

        public void SaveFinish()
        {
            // Sends the same finished value that SetFinish stores, but leaves the local CurStep
            // unchanged.
            SaveStep (mStates.Length);
        }
        #endregion

        #region sistem respon
        public void ReceiveGuideData(EPlayerStateTag tag, int value)
        {
			if (tag != mTag) 
			{
				return;
			}

            // The value is stored with no range check; IsWorking and IsFinish decide what it
            // means.
            CurStep = value;
        }
        #endregion

    }

}
