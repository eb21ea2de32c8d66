/*
 * Drives the outland map window: the player picks the main or elite map, steps through its
 * chapters and selects an outland. The window then shows that outland's cost, entries, stars and
 * the chapter's star boxes. SelectionAssister remembers the last outland chosen and whether it was
 * the newest unlocked one, so OpenWindow can reopen on it or move on to a newer unlock.
 * ShowChapter always ends in SwitchOutland, which repaints through ShowOutland and hides the enter
 * and reset buttons until RefreshButtonsRoutine restores them 0.1 s later. Button handlers check
 * locks, entries and energy before opening other panels or sending requests, and the packets
 * registered in Init update the taken box bits and show box rewards.
 */
using System.Collections;
using System.Collections.Generic;
using UISystem;
using UnityEngine;

namespace Gameplay
{
    public sealed partial class MainMapWindow : BhvrViewBase<MainMapWindow, UISystem.MainMapBhvr>
    {
        /// <summary>
        /// Lives as long as the window, so the remembered choice survives closing and reopening;
        /// OpenWindow and ShowChapter read it back.
        /// </summary>
        private SelectionAssister selectionAssister = new SelectionAssister();
        /// <summary>
        /// Map type now shown; chapters, stars and boxes are all read for this type.
        /// </summary>
        private EOutlandType outlandType = EOutlandType.MainMap;
        /// <summary>
        /// Data row of the selected outland, null when the id given to SwitchOutland has no row;
        /// ShowOutland and the button handlers check for null.
        /// </summary>
        public CSVData.OutlandData currentOutland;
        /// <summary>
        /// Zero-based chapter shown, while the data's Group is 1-based: index 0 is Group 1.
        /// </summary>
        private int chapterIndex;
        private uint refreshVersion;
        /// <summary>
        /// Chapter lists cached by GetChapters: slot 1 for the elite map, slot 0 for every other
        /// type; each is built on first use and not rebuilt here.
        /// </summary>
        private List<IEndlessDataProvider>[] endlessDataProviders = new List<IEndlessDataProvider>[2];
        public List<EquipItem> outlandList = new List<EquipItem>();
        private bool needRefresh = true;
        private int selectedIndex;
        /// <summary>
        /// Keeps the player's last outland choice and turns it into a map type, chapter index and
        /// outland id, falling back to the newest unlocked outland when the remembered one does not
        /// fit the type or chapter asked for.
        /// </summary>
        public class SelectionAssister
        {
            public SelectionAssister()
            {
            }
            
            /// <summary>
            /// While true, SetSelectedOutlandId ignores new ids and the remembered choice stays;
            /// ResetData clears it.
            /// </summary>
            public bool Puase { get; set; }
            
            public int mLastSelectedOutlandId;
            /// <summary>
            /// True when the remembered id was the highest unlocked id of its map type at the
            /// moment it was chosen; AutoChange then follows later unlocks.
            /// </summary>
            public bool mLastSelectedIsMaxUnlocked;
            public void SetSelectedOutlandId(int outlandId)
            {
                if (Puase)
                {
                    return;
                }
                mLastSelectedOutlandId = outlandId;
                CSVData.OutlandData data = CSVData.Outland.Instance.GetOutlandDataById(mLastSelectedOutlandId);
                if (data != null)
                {
                    int maxUnlockOutlandId = GameContext.GetInstance().GetUnlockOutlandIdByMapType(data.MapType);
                    // E.g. with a newest unlock of 105 for that map type, choosing 105 sets the
                    // flag and choosing 103 clears it.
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
                    // An id with no data row is never treated as the newest.
                    mLastSelectedIsMaxUnlocked = false;
                }
            }

            /// <summary>
            /// Moves the remembered id up to the current newest unlock of its map type, but only
            /// when the last choice was the newest; an older choice stays put. The flag itself is
            /// left true, so later unlocks keep being followed.
            /// </summary>
            public void AutoChange()
            {
                CSVData.OutlandData curSelectedData = CSVData.Outland.Instance.GetOutlandDataById(mLastSelectedOutlandId);
                if (mLastSelectedIsMaxUnlocked)
                {
                    if (curSelectedData != null)
                    {
                        mLastSelectedOutlandId = GameContext.GetInstance().GetUnlockOutlandIdByMapType(curSelectedData.MapType);
                    }
                }
            }

            public EOutlandType GetOutlandType()
            {
                // When the remembered id has no data row, the main map is used.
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
            /// Returns the chapter of the remembered outland when it belongs to curType, otherwise
            /// the chapter of that type's newest unlocked outland, or 0 when that id has no row
            /// either.
            /// </summary>
            public int GetChapterIndex(EOutlandType curType)
            {
                CSVData.OutlandData curSelectedData = CSVData.Outland.Instance.GetOutlandDataById(mLastSelectedOutlandId);
                if (curSelectedData == null || curSelectedData.MapType != curType)
                {
                    int maxUnlockOutlandId = GameContext.GetInstance().GetUnlockOutlandIdByMapType(curType);
                    return CaclOutlandChapterIndex(CSVData.Outland.Instance.GetOutlandDataById(maxUnlockOutlandId));
                }
                return CaclOutlandChapterIndex(curSelectedData);
            }

            public int GetOutlandId(EOutlandType curType, int curChapterIndex)
            {
                CSVData.OutlandData curSelectedData = CSVData.Outland.Instance.GetOutlandDataById(mLastSelectedOutlandId);
                // The remembered id is kept only when it lies in the asked type and chapter, that
                // is Group == curChapterIndex + 1; otherwise the highest unlocked outland of that
                // chapter is used.
                if (curSelectedData == null || curSelectedData.MapType != curType ||
                    curSelectedData.Group != (curChapterIndex + 1))
                {
                    return CalcMaxUnlockOutlandIdInChapter(curType, curChapterIndex);
                }
                return mLastSelectedOutlandId;
            }
            
            

            /// <summary>
            /// Converts the 1-based Group to an index: Group 3 gives 2, while Group 0 or below,
            /// like a null row, gives 0.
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
            /// Sorts the chapter's rows by their own ordering and scans from the end, returning the
            /// last row whose id does not exceed the type's newest unlock. E.g. ids 101 to 105 with
            /// newest unlock 103 give 103; a chapter lying wholly past the unlock gives 0.
            /// </summary>
            private int CalcMaxUnlockOutlandIdInChapter(EOutlandType curType, int chapterIndex)
            {
                List<CSVData.OutlandData> orderData = CSVData.Outland.Instance.GetOutlandDataList(curType, chapterIndex + 1);
                orderData.Sort();

                int maxOutlandId = GameContext.GetInstance().GetUnlockOutlandIdByMapType(curType);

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
            /// Forgets the choice and lifts the pause.
            /// </summary>
            public void ResetData()
            {
                mLastSelectedOutlandId = 0;
                mLastSelectedIsMaxUnlocked = false;
                Puase = false;
            }
        }
        
        
        
        
        

        /// <summary>
        /// Coroutine started by SwitchOutland: it waits 0.1 s, then shows the enter and reset
        /// buttons again only if the window is still active and the same outland is still selected,
        /// so after a quick second switch the buttons are left to the newer routine.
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

            /// <summary>
            /// State 0 yields a WaitForSeconds and moves to 1; state 1 runs the check, moves to 2
            /// and ends the coroutine by returning false.
            /// </summary>
            public bool MoveNext()
            {
                uint currentState = (uint) state;
                state = 0;
                switch (currentState)
                {
                    case 0:
                        this.current = new WaitForSeconds(0.1f);
                        this.state = 1;
                        return true;
                    case 1:
                        if (owner.isActive)
                        {
                            // The id check drops the routine of an outland the player has already
                            // switched away from.
                            if (owner.currentOutland != null && owner.currentOutland.OutlandId == this.outlandId)
                            {
                                owner.ClearNeedRefresh();
                                UISystem.UITools.SetActive(owner.GetBhvr().EnterBtnRoot, true);
                                UISystem.UITools.SetActive(owner.GetBhvr().ResetBtnRoot, true);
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
                // Rewinding is refused; SwitchOutland makes a fresh routine for every switch.
                throw new System.NotSupportedException();
            }
        }

        /// <summary>Opens the map on the outland.</summary>
        public void OpenOutland(uint outlandId)
        {
            // OpenWindow first selects the remembered outland through ShowChapter; SwitchOutland
            // then replaces it with the requested id, which also becomes the remembered one unless
            // paused. The chapter index and list stay the ones OpenWindow chose.
            OpenWindow();
            SwitchOutland((int)outlandId);
        }

        /// <summary>
        /// Selects the outland; its enter and reset buttons show again 0.1 s later, if it is still the
        /// one selected.
        /// </summary>
        public void SwitchOutland(int outlandId)
        {
            // A missing row leaves currentOutland null, and ShowOutland then fills only the
            // player's own power and defense.
            currentOutland = CSVData.Outland.Instance.GetOutlandDataById(outlandId);
            selectionAssister.SetSelectedOutlandId(outlandId);
            ShowOutland();
            // The buttons are hidden first, so they come back only through the routine after its
            // wait.
            UISystem.UITools.SetActive(GetBhvr().EnterBtnRoot, false);
            UISystem.UITools.SetActive(GetBhvr().ResetBtnRoot, false);
            RefreshButtonsRoutine routine = new RefreshButtonsRoutine();
            routine.owner = this;
            routine.outlandId = outlandId;
            CoroutineUtil.StartCoroutine(routine);
        }

        /// <summary>The buttons of the selected outland are up to date.</summary>
        private void ClearNeedRefresh()
        {
            needRefresh = false;
        }

        /// <summary>
        /// Star box bits the server reported as taken (bit bitIndex of the box table).
        /// </summary>
        private uint openedBoxBits;

        /// <summary>The star box whose opening was asked for, -1 when none.</summary>
        private int pendingBoxIndex = -1;

        public override void Init()
        {
            base.Init();
            // Handlers are registered once for the window's life; the box answer and the box items
            // arrive as separate packets, tied together through pendingBoxIndex.
            NetworkDispatcher.GetInstance().Register<PlayerMapStatePacket>(OnStarBoxAnswer);
            NetworkDispatcher.GetInstance().Register<PlayerRecordFlagPacket>(OnResetAnswer);
            NetworkDispatcher.GetInstance().Register<PlayerEquipGroupPacket>(OnStarBoxItems);
        }

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(MainMapBhvr.GroupKey.HideBtn, CloseWindow);
            GetBhvr().RegisterMessage(MainMapBhvr.GroupKey.MapTypeBtn, OnMapTypeBtn);
            GetBhvr().RegisterMessage(MainMapBhvr.GroupKey.BeginGameBtn, OnBeginGameBtn);
            GetBhvr().RegisterMessage(MainMapBhvr.GroupKey.QuickFinishBtn, OnQuickFinishBtn);
            GetBhvr().RegisterMessage(MainMapBhvr.GroupKey.OnNextClick, OnNextClick);
            GetBhvr().RegisterMessage(MainMapBhvr.GroupKey.OnPreviousClick, OnPreviousClick);
            // The box click is registered with one argument, the slot index that OnBoxClick
            // receives.
            GetBhvr().RegisterMessageOneMessage(MainMapBhvr.GroupKey.OnBoxClick, OnBoxClick);
            GetBhvr().RegisterMessage(MainMapBhvr.GroupKey.Reset, OnReset);
            GetBhvr().RegisterMessage(MainMapBhvr.GroupKey.OnClickTipBtn, OnClickTipBtn);
        }

        /// <summary>
        /// Opens on the chapter and outland the last choice leads to (the newest unlocked one when
        /// the last choice was the newest).
        /// </summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            // AutoChange must run before the type and chapter are read, so that a last choice that
            // was the newest unlock follows any newer one.
            selectionAssister.AutoChange();
            outlandType = selectionAssister.GetOutlandType();
            ShowChapter(selectionAssister.GetChapterIndex(outlandType));
        }

        /// <summary>The outlands of each chapter of a map type, by chapter index (Group - 1).</summary>
        private List<IEndlessDataProvider> GetChapters(EOutlandType type)
        {
            // Every non-elite type shares slot 0.
            int typeIndex = type == EOutlandType.EOutlandType_Elite ? 1 : 0;
            if (endlessDataProviders[typeIndex] == null)
            {
                endlessDataProviders[typeIndex] = new List<IEndlessDataProvider>();
                foreach (CSVData.OutlandData data in CSVData.Outland.Instance.GetOutlandDataList(type))
                {
                    // Pads the list with empty chapters up to this row's Group, so rows may come
                    // in any order: a first row of Group 3 creates chapters 0, 1 and 2 and lands
                    // in index 2. Groups with no rows stay as empty chapters.
                    while (endlessDataProviders[typeIndex].Count < data.Group)
                    {
                        MapItemDataProvider chapter = new MapItemDataProvider();
                        chapter.OutlandType = type;
                        chapter.ChapterIndex = endlessDataProviders[typeIndex].Count;
                        endlessDataProviders[typeIndex].Add(chapter);
                    }
                    ((MapItemDataProvider)endlessDataProviders[typeIndex][data.Group - 1]).OutlandList.Add(data);
                }
            }
            return endlessDataProviders[typeIndex];
        }

        /// <summary>
        /// A chapter is open when its first outland is unlocked.
        /// </summary>
        private bool IsChapterUnlocked(EOutlandType type, int index)
        {
            List<IEndlessDataProvider> chapters = GetChapters(type);
            if (index < 0 || index >= chapters.Count)
            {
                return false;
            }
            List<CSVData.OutlandData> outlands = ((MapItemDataProvider)chapters[index]).OutlandList;
            // An empty chapter counts as locked.
            return outlands.Count > 0 && CSVData.Outland.Instance.IsMainMapOutlandUnlocked(outlands[0].OutlandId);
        }

        /// <summary>Shows a chapter of the current map type on its remembered outland.</summary>
        private void ShowChapter(int index)
        {
            chapterIndex = index;
            MainMapBhvr bhvr = GetBhvr();
            List<IEndlessDataProvider> chapters = GetChapters(outlandType);
            // The toggles are set from outlandType so they always match the map shown.
            bhvr.MainToggle.value = outlandType != EOutlandType.EOutlandType_Elite;
            bhvr.EliteToggle.value = outlandType == EOutlandType.EOutlandType_Elite;
            // Previous needs a chapter before this one; Next needs only a chapter after it, and
            // that chapter's lock is checked on click by OnNextClick.
            bhvr.PreBtn.isEnabled = chapterIndex > 0;
            bhvr.NextBtn.isEnabled = chapterIndex < chapters.Count - 1;
            // Chapter names are consecutive text ids from ST_ChaperName01: chapter index 2 loads
            // ST_ChaperName01 + 2.
            bhvr.ChapterName.text = StaticText.LoadString(StaticText.TextType.ST_ChaperName01 + chapterIndex);
            bhvr.EndlessList.SetData(chapters);
            bhvr.EndlessList.ZoomToIndex(chapterIndex);
            // Going through SwitchOutland also records the shown outland as the remembered choice.
            SwitchOutland(selectionAssister.GetOutlandId(outlandType, chapterIndex));
        }

        /// <summary>
        /// Shows the selected outland: cost, today's entries, needed and own power and defense,
        /// drops, the stars it gave and the chapter's stars and boxes.
        /// </summary>
        private void ShowOutland()
        {
            MainMapBhvr bhvr = GetBhvr();
            CharacterDataHub hub = GameContext.GetInstance();
            // Own attack and defense are filled before the null check, so they show even with no
            // outland selected.
            bhvr.MyPower.text = hub.GetAttack().ToString();
            bhvr.MyDefense.text = hub.GetDefense().ToString();
            if (currentOutland == null)
            {
                return;
            }
            bhvr.OutlandName.text = currentOutland.OutlandName;
            bhvr.CostEnargy.text = currentOutland.CostEnergy.ToString();
            // Remaining entries over the limit: limit 5 with 2 completions shows 3/5.
            bhvr.EnterLimit.text = (currentOutland.EnterLimit - hub.OutlandCompleteTimes(currentOutland.OutlandId)) + "/" + currentOutland.EnterLimit;
            bhvr.NeedPower.text = currentOutland.Power.ToString();
            bhvr.NeedDefense.text = currentOutland.Defense.ToString();
            bhvr.DropExp.text = currentOutland.GetExp.ToString();
            bhvr.DropCoin.text = currentOutland.GetCoin.ToString();
            byte stars = hub.GetOutlandStarBits(currentOutland.OutlandId);
            for (int i = 0; i < bhvr.StarItems.Length; i++)
            {
                // Bit i of the outland's star byte lights star slot i; e.g. bits 0b101 light slots
                // 0 and 2 and leave slot 1 dark.
                UITools.SetActive(bhvr.StarItems[i].AchievedObj, (stars & (1 << i)) != 0);
                UITools.SetActive(bhvr.StarItems[i].NotAchievedObj, (stars & (1 << i)) == 0);
            }
            int chapterStars = GetChapterStars();
            List<CSVData.OutlandData> outlands = CSVData.Outland.Instance.GetOutlandDataList(outlandType, chapterIndex + 1);
            bhvr.StarCount.text = chapterStars.ToString();
            // Total possible stars is the chapter's outland count times the selected outland's
            // achievement count: 6 outlands with 3 achievements give 18.
            bhvr.StarAllCount.text = (outlands.Count * currentOutland.AchieveIds.Length).ToString();
            List<CSVData.StarBoxData> boxes = GetChapterBoxes();
            for (int i = 0; i < bhvr.ClosedBoxes.Length; i++)
            {
                // Each slot is at most one of taken (its bit set in openedBoxBits), ready (not
                // taken and the chapter's stars reach StarNum) or closed; slots beyond the
                // chapter's box count show none. E.g. with 12 stars and boxes needing 10 and 20,
                // an untaken first box is ready and the second closed.
                bool taken = i < boxes.Count && (openedBoxBits & (1u << boxes[i].bitIndex)) != 0;
                bool ready = i < boxes.Count && !taken && chapterStars >= boxes[i].StarNum;
                UITools.SetActive(bhvr.ClosedBoxes[i], i < boxes.Count && !taken && !ready);
                UITools.SetActive(bhvr.OpenedBoxes[i], ready);
                UITools.SetActive(bhvr.EmptyBoxes[i], taken);
            }
        }

        /// <summary>The stars won in the outlands of the shown chapter.</summary>
        private int GetChapterStars()
        {
            int stars = 0;
            foreach (CSVData.OutlandData data in CSVData.Outland.Instance.GetOutlandDataList(outlandType, chapterIndex + 1))
            {
                stars += GameContext.GetInstance().GetOutlandType3NodeStars(data.OutlandId);
            }
            return stars;
        }

        /// <summary>The star boxes of the shown chapter, fewest stars first.</summary>
        private List<CSVData.StarBoxData> GetChapterBoxes()
        {
            List<CSVData.StarBoxData> boxes = new List<CSVData.StarBoxData>();
            foreach (CSVData.StarBoxData box in CSVData.OutlandStarBoxCsv.Instance.Dic.Values)
            {
                if (box.Type == outlandType && box.Group == chapterIndex + 1)
                {
                    boxes.Add(box);
                }
            }
            // Sorting by StarNum fixes the slot order; OnBoxClick builds the same list, so a slot
            // index maps to the same box.
            boxes.Sort((a, b) => a.StarNum.CompareTo(b.StarNum));
            return boxes;
        }

        private void Tip(StaticText.TextType text)
        {
            // Shows a localized text as a passing notice.
            BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(text));
        }

        /// <summary>Switches between the main and the elite map; a map with nothing unlocked is refused.</summary>
        private void OnMapTypeBtn()
        {
            // Flips between the two types; any type other than elite goes to elite.
            EOutlandType type = outlandType == EOutlandType.EOutlandType_Elite ? EOutlandType.MainMap : EOutlandType.EOutlandType_Elite;
            // A newest unlock id of 0 means nothing of that type is open; the toggles are set back
            // to match the type that stays shown.
            if (GameContext.GetInstance().GetUnlockOutlandIdByMapType(type) == 0)
            {
                Tip(StaticText.TextType.ST_ChaperNotUnlock);
                GetBhvr().MainToggle.value = outlandType != EOutlandType.EOutlandType_Elite;
                GetBhvr().EliteToggle.value = outlandType == EOutlandType.EOutlandType_Elite;
                return;
            }
            outlandType = type;
            ShowChapter(selectionAssister.GetChapterIndex(outlandType));
        }

        private void OnNextClick()
        {
            // Moving forward needs the next chapter's first outland unlocked; a chapter past the
            // last also counts as locked.
            if (!IsChapterUnlocked(outlandType, chapterIndex + 1))
            {
                Tip(StaticText.TextType.ST_ChaperNotUnlock);
                return;
            }
            ShowChapter(chapterIndex + 1);
        }

        private void OnPreviousClick()
        {
            if (chapterIndex > 0)
            {
                ShowChapter(chapterIndex - 1);
            }
        }

        /// <summary>
        /// Refuses an outland that is locked, whose entries today are used up or whose energy is
        /// short; true when it may be played.
        /// </summary>
        private bool CanEnter()
        {
            CharacterDataHub hub = GameContext.GetInstance();
            // Checks run in the order lock, entries, energy, and only the first failing check
            // shows its tip.
            if (currentOutland == null || !CSVData.Outland.Instance.IsMainMapOutlandUnlocked(currentOutland.OutlandId))
            {
                Tip(StaticText.TextType.ST_ChaperNotUnlock);
                return false;
            }
            if (hub.OutlandCompleteTimes(currentOutland.OutlandId) >= currentOutland.EnterLimit)
            {
                Tip(StaticText.TextType.ST_DayCurMapEnterNumEnd);
                return false;
            }
            if (hub.GetCoin(ECoinFamily.E_CoinFamily_Energy) < currentOutland.CostEnergy)
            {
                Tip(StaticText.TextType.ST_EnergyShort);
                return false;
            }
            return true;
        }

        /// <summary>An outland that may be played goes to the props to take along.</summary>
        private void OnBeginGameBtn()
        {
            if (CanEnter())
            {
                BehaviourLocator<SelectPropsPanel, SelectPropsBhvr>.GetInstance().Open(currentOutland);
            }
        }

        /// <summary>Only an outland won with all its stars (one per achievement) can be swept.</summary>
        private void OnQuickFinishBtn()
        {
            if (!CanEnter())
            {
                return;
            }
            // Needs as many stars as achievements: 3 achievements need 3 stars.
            if (GameContext.GetInstance().GetOutlandType3NodeStars(currentOutland.OutlandId) < currentOutland.AchieveIds.Length)
            {
                Tip(StaticText.TextType.ST_MapStarShort);
                return;
            }
            BehaviourLocator<QuickFinishPanel, QuickFinishBhvr>.GetInstance().Open(currentOutland);
        }

        /// <summary>A box of the chapter is opened once its stars are reached; a taken box does nothing.</summary>
        private void OnBoxClick(int index)
        {
            List<CSVData.StarBoxData> boxes = GetChapterBoxes();
            // Slots out of range or boxes already taken are ignored without a tip.
            if (index < 0 || index >= boxes.Count || (openedBoxBits & (1u << boxes[index].bitIndex)) != 0)
            {
                return;
            }
            if (GetChapterStars() < boxes[index].StarNum)
            {
                Tip(StaticText.TextType.ST_StarBoxCannotOpen);
                return;
            }
            // The box's own Index is remembered and sent, not the slot; OnStarBoxItems matches the
            // incoming items against it.
            pendingBoxIndex = boxes[index].Index;
            ChatRequester.RequestOpenStarBox(boxes[index].Index);
        }

        /// <summary>
        /// The box's answer: State the taken bits of the map, MapId the box; its items come as a
        /// PlayerEquipGroupPacket and show in the box rewards window.
        /// </summary>
        private void OnStarBoxAnswer(PlayerMapStatePacket packet)
        {
            // State replaces the whole taken-bits mask; the window repaints only while active,
            // otherwise the next ShowOutland picks it up.
            openedBoxBits = packet.State;
            if (isActive)
            {
                ShowOutland();
            }
        }

        /// <summary>The items of the box asked for, shown in the box rewards window.</summary>
        private void OnStarBoxItems(PlayerEquipGroupPacket packet)
        {
            CSVData.StarBoxData box;
            // Items are shown only while a request is pending and the packet's GroupId equals that
            // box's BoxId; other group packets are left alone. Clearing the pending index means a
            // repeated packet shows nothing.
            if (pendingBoxIndex >= 0 && CSVData.OutlandStarBoxCsv.Instance.Dic.TryGetValue(pendingBoxIndex, out box) && box.BoxId == packet.GroupId)
            {
                pendingBoxIndex = -1;
                BehaviourLocator<ShowBoxRewardsPanel, ShowBoxRewardsBhvr>.GetInstance().ShowRewards(packet, ECoinFamily.E_CoinFamily_Money);
            }
        }

        /// <summary>Buys today's entries of the outland again, once its entries are used up.</summary>
        private void OnReset()
        {
            // Reset is offered only once completions reach the limit; before that the click does
            // nothing.
            if (currentOutland == null || GameContext.GetInstance().OutlandCompleteTimes(currentOutland.OutlandId) < currentOutland.EnterLimit)
            {
                return;
            }
            // The id is copied so the confirm callback resets the outland shown at the click, even
            // if the selection changes before confirming.
            int outlandId = currentOutland.OutlandId;
            MessageBox.Show(new MessageBox.Event(StaticText.LoadString(StaticText.TextType.ST_ResetOutland_ConfirmReset),
                param => ChatRequester.RequestResetOutland(outlandId), null, null));
        }

        /// <summary>The reset's answer (Flags the outland): the outland's state is asked for again.</summary>
        private void OnResetAnswer(PlayerRecordFlagPacket packet)
        {
            Tip(StaticText.TextType.ST_OutlandResetSuccess);
            ChatRequester.AskPlayerStateInfo(EPlayerInfoTag.ePlayerInfo_EnterFuben, packet.Flags);
        }

        private void OnClickTipBtn()
        {
            // Shows the selected outland's instruction text; with nothing selected the click does
            // nothing.
            if (currentOutland != null)
            {
                MessageBox.Show(new MessageBox.Event(currentOutland.Instruction, null, null));
            }
        }
    }
}
