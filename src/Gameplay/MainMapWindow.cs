using System.Collections;
using System.Collections.Generic;
using UISystem;
using UnityEngine;

namespace Gameplay
{
    public sealed partial class MainMapWindow : BhvrViewBase<MainMapWindow, UISystem.MainMapBhvr>
    {
        private SelectionAssister selectionAssister = new SelectionAssister();
        private EOutlandType outlandType = EOutlandType.MainMap;
        public CSVData.OutlandData currentOutland;
        private int chapterIndex;
        private uint refreshVersion;
        private List<IEndlessDataProvider>[] endlessDataProviders = new List<IEndlessDataProvider>[2];
        public List<EquipItem> outlandList = new List<EquipItem>();
        private bool needRefresh = true;
        private int selectedIndex;
        /// <summary>
        /// Remembers the last chosen outland between map openings, and whether it was the newest
        /// unlocked one, so the choice can follow progress.
        /// </summary>
        public class SelectionAssister
        {
            public SelectionAssister()
            {
            }
            
            /// <summary>
            /// While true, SetSelectedOutlandId ignores new picks and keeps the stored id and flag.
            /// </summary>
            public bool Puase { get; set; }
            
            public int mLastSelectedOutlandId;
            public bool mLastSelectedIsMaxUnlocked;
            public void SetSelectedOutlandId(int outlandId)
            {
                if (Puase)
                {
                    return;
                }
                mLastSelectedOutlandId = outlandId;
                CSVData.OutlandData data = CSVData.Outland.Instance.GetOutlandDataById(mLastSelectedOutlandId);
                // An id with no table row is never treated as the newest unlocked one.
                if (data != null)
                {
                    int maxUnlockOutlandId = GameContext.awo().bft(data.MapType);
                    if (maxUnlockOutlandId == mLastSelectedOutlandId)
                    {
                        mLastSelectedIsMaxUnlocked = true;
                    }
                    else
                    {
                        mLastSelectedIsMaxUnlocked = false;
                    }
                }
                else
                {
                    mLastSelectedIsMaxUnlocked = false;
                }
            }

            /// <summary>
            /// Only a pick that was the newest unlocked outland moves, to the current newest of its
            /// map type, so clearing a level advances the selection; any other pick stays put.
            /// </summary>
            public void AutoChange()
            {
                CSVData.OutlandData curSelectedData = CSVData.Outland.Instance.GetOutlandDataById(mLastSelectedOutlandId);
                if (mLastSelectedIsMaxUnlocked)
                {
                    if (curSelectedData != null)
                    {
                        mLastSelectedOutlandId = GameContext.awo().bft(curSelectedData.MapType);
                    }
                }
            }

            public EOutlandType GetOutlandType()
            {
                CSVData.OutlandData curSelectedData = CSVData.Outland.Instance.GetOutlandDataById(mLastSelectedOutlandId);
                if (curSelectedData == null)
                {
                    return EOutlandType.MainMap;
                }
                else
                {
                    return curSelectedData.MapType;
                }
            }

            /// <summary>
            /// Falls back to the chapter of the newest unlocked outland when the stored pick is
            /// missing or belongs to another map type.
            /// </summary>
            public int GetChapterIndex(EOutlandType curType)
            {
                CSVData.OutlandData curSelectedData = CSVData.Outland.Instance.GetOutlandDataById(mLastSelectedOutlandId);
                if (curSelectedData == null || curSelectedData.MapType != curType)
                {
                    int maxUnlockOutlandId = GameContext.awo().bft(curType);
                    return CaclOutlandChapterIndex(CSVData.Outland.Instance.GetOutlandDataById(maxUnlockOutlandId));
                }
                return CaclOutlandChapterIndex(curSelectedData);
            }

            /// <summary>
            /// Chapter index is zero based and Group is one based, so chapter 0 matches Group 1.
            /// Any mismatch yields the newest unlocked id in that chapter instead.
            /// </summary>
            public int GetOutlandId(EOutlandType curType, int curChapterIndex)
            {
                CSVData.OutlandData curSelectedData = CSVData.Outland.Instance.GetOutlandDataById(mLastSelectedOutlandId);
                if (curSelectedData == null || curSelectedData.MapType != curType ||
                    curSelectedData.Group != (curChapterIndex + 1))
                {
                    return CalcMaxUnlockOutlandIdInChapter(curType, curChapterIndex);
                }
                return mLastSelectedOutlandId;
            }
            
            

            /// <summary>
            /// Group 1 gives 0, Group 3 gives 2; a Group of 0 or below and a null row both give 0.
            /// </summary>
            public int CaclOutlandChapterIndex(CSVData.OutlandData data)
            {
                if (data != null)
                {
                    return UnityEngine.Mathf.Max(data.Group - 1, 0);
                }
                return 0;
            }
            
            /// <summary>
            /// Scans the sorted chapter list from its end and returns the first id not above the
            /// newest unlocked id, or 0 when no entry qualifies.
            /// </summary>
            private int CalcMaxUnlockOutlandIdInChapter(EOutlandType curType, int chapterIndex)
            {
                List<CSVData.OutlandData> orderData = CSVData.Outland.Instance.GetOutlandDataList(curType, chapterIndex + 1);
                orderData.Sort();

                int maxOutlandId = GameContext.awo().bft(curType);

                for (int i = orderData.Count - 1; i >= 0; --i)
                {
                    if (orderData[i].OutlandId <= maxOutlandId)
                    {
                        return orderData[i].OutlandId;
                    }
                }

                return 0;
            }

            /// <summary>
            /// Also clears Puase so later picks are recorded again.
            /// </summary>
            public void ResetData()
            {
                mLastSelectedOutlandId = 0;
                mLastSelectedIsMaxUnlocked = false;
                Puase = false;
            }
        }
        
        
        
        
        

        /// <summary>
        /// Coroutine state machine: the first MoveNext yields a 0.1 second wait, the second
        /// refreshes the buttons and ends.
        /// </summary>
        private sealed class RefreshButtonsRoutine : System.IDisposable, IEnumerator, IEnumerator<object> 
        {
            internal int outlandId;
            internal int state;
            internal object current;
            internal int disposing;
            internal MainMapWindow owner;
            public RefreshButtonsRoutine()
            {
            }

            object IEnumerator<object>.Current
            {
                [System.Diagnostics.DebuggerHiddenAttribute()]
                get { return this.current; }
            }

            object IEnumerator.Current
            {
                [System.Diagnostics.DebuggerHiddenAttribute()]
                get { return this.current; }
            }

            public bool MoveNext()
            {
                uint currentState = (uint) state;
                state = 0;
                // States other than 0 and 1 end the iteration without work.
                switch (currentState)
                {
                    case 0:
                        this.current = new WaitForSeconds(0.1f);
                        this.state = 1;
                        return true;
                    case 1:
                        if (owner.jhr())
                        {
                            // Acts only if the window still shows the outland the routine was
                            // started for; switching during the wait leaves the buttons untouched.
                            if (owner.currentOutland != null && owner.currentOutland.OutlandId == this.outlandId)
                            {
                                owner.keh();
                                UISystem.UITools.SetActive(owner.jgz().EnterBtnRoot, true);
                                UISystem.UITools.SetActive(owner.jgz().ResetBtnRoot, true);
                            }
                        }
                        state = 2;
                        break;
                }
                return false;
            }

            [System.Diagnostics.DebuggerHiddenAttribute()]
            public void Dispose()
            {
                state = 3;
            }

            [System.Diagnostics.DebuggerHiddenAttribute()]
            public void Reset()
            {
                // Cannot be rewound; start a new instance instead.
                throw new System.NotSupportedException();
            }
        }

        /// <summary>The window's Bhvr (the static jgz of the base gives the window).</summary>
        public new UISystem.MainMapBhvr jgz()
        {
            return GetBhvr();
        }

        /// <summary>Opens the map on the outland.</summary>
        public void keb(uint outlandId)
        {
            OpenWindow();
            SwitchOutland((int)outlandId);
        }

        /// <summary>
        /// Selects the outland; its enter and reset buttons show again 0.1 s later, if it is still the
        /// one selected.
        /// </summary>
        public void SwitchOutland(int outlandId)
        {
            currentOutland = CSVData.Outland.Instance.GetOutlandDataById(outlandId);
            selectionAssister.SetSelectedOutlandId(outlandId);
            UISystem.UITools.SetActive(jgz().EnterBtnRoot, false);
            UISystem.UITools.SetActive(jgz().ResetBtnRoot, false);
            RefreshButtonsRoutine routine = new RefreshButtonsRoutine();
            routine.owner = this;
            routine.outlandId = outlandId;
            CoroutineUtil.StartCoroutine(routine);
        }

        /// <summary>The buttons of the selected outland are up to date.</summary>
        private void keh()
        {
            needRefresh = false;
        }
    }
}
