/*
 * Drives the PvP entry window. AddBehaviour wires the close, rule, play-mode, team-mode,
 * create-room, quick-match and search buttons. OpenWindow applies the stored play mode again, and
 * OnPlayMode copies one row of the play-mode table into the shared CharacterPvpData, where room
 * creation and matching read it. Three nested enumerators serve as coroutines: one polls whether
 * the create-room object is still selected, and two wait a frame and then send a message to the
 * chosen play-mode or map item, or to a list child when nothing is chosen.
 */
namespace Gameplay
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using UISystem;
    using UnityEngine;
    
    public sealed partial class PvpEntryView : BehaviourLocator<PvpEntryView, PvpEntryBhvr>
    {
        /// <summary>
        /// Picks which table list OnPlayMode indexes into.
        /// </summary>
        private EPvpTeamReviveMode reviveMode;
        /// <summary>
        /// The chosen map and play-mode items; when either is null, its coroutine sends to a child
        /// of the list instead.
        /// </summary>
        private GameObject selectedMapItem;
        private GameObject selectedPlayModeItem;
        /// <summary>
        /// Compared against UICamera.selectedObject by the select coroutine.
        /// </summary>
        private GameObject createRoomObject;
        private GameObject lastSelectedObject;
        /// <summary>
        /// playModeIndex starts at zero and is kept, so OpenWindow reopens the window on the mode
        /// chosen last.
        /// </summary>
        private int mapIndex;
        private PvpPlayModeData playModeData;
        private int playModeIndex;
        /// <summary>
        /// Copied from the chosen play-mode row and passed on to the shared Pvp data.
        /// </summary>
        private EPvpFireMode fireMode;
        
        /// <summary>
        /// Polling enumerator: it waits a table-given number of seconds between checks of the
        /// create-room selection.
        /// </summary>
        private sealed class PvpEntrySelectCoroutine : System.IDisposable, IEnumerator, IEnumerator<object>
        {
            internal int State;
            internal object CurrentValue;
            internal PvpEntryView Owner;
            
            object IEnumerator<object>.Current
            {
                [DebuggerHidden]
                get { return this.CurrentValue; }
            }
            
            object IEnumerator.Current
            {
                [DebuggerHidden]
                get { return this.CurrentValue; }
            }
            
            public bool MoveNext()
            {
                // The state for this step is read first; State then holds a table value until the
                // step stores the next state.
                int num1 = this.State;
                this.State = ConstantTable.ayn(238511);
                switch (num1)
                {
                    case 0:
                    {
                        // State 0 only starts the loop and falls through to the wait below without
                        // checking the selection.
                        break;
                    }
                    
                    case 1:
                    {
                        // When the selection has left the create-room object, the panel is hidden
                        // and the coroutine returned by CreateRoomSelectRoutine is stopped.
                        if (this.Owner.createRoomObject != UICamera.selectedObject)
                        {
                            this.Owner.GetBhvr().CreateRoomPanel.SetActive(ConstantTable.ayn(238523) != 0);
                            CoroutineUtil.StopCoroutine(this.Owner.CreateRoomSelectRoutine());
                        }
                        break;
                    }
                    
                    default:
                    {
                        // Any state other than the two handled here ends the step with a
                        // table-given result.
                        return ConstantTable.ayn(238531) != 0;
                    }
                }
                // Both cases reach this wait, which yields a WaitForSeconds and stores the state
                // of the next step.
                this.CurrentValue = new WaitForSeconds(ConstantTable.nif(238515));
                this.State = ConstantTable.ayn(238519);
                return ConstantTable.ayn(238535) != 0;
            }
            
            [DebuggerHidden]
            public void Dispose()
            {
                // Dispose only stores a table state; it releases nothing.
                this.State = ConstantTable.ayn(238539);
            }
            
            [DebuggerHidden]
            public void Reset()
            {
                // The enumerator cannot restart; CreateRoomSelectRoutine builds a new one instead.
                throw new NotSupportedException();
            }
        }
        
        /// <summary>
        /// Waits for the end of the frame, then sends the string-table message to the chosen
        /// play-mode item, or to a table-indexed child of PlayModeList when nothing is chosen.
        /// </summary>
        private sealed class PvpEntryPlayModeCoroutine : System.IDisposable, IEnumerator, IEnumerator<object>
        {
            internal int State;
            internal object CurrentValue;
            internal PvpEntryView Owner;
            
            object IEnumerator<object>.Current
            {
                [DebuggerHidden]
                get { return this.CurrentValue; }
            }
            
            object IEnumerator.Current
            {
                [DebuggerHidden]
                get { return this.CurrentValue; }
            }
            
            public bool MoveNext()
            {
                int num1 = this.State;
                this.State = ConstantTable.ayn(238543);
                switch (num1)
                {
                    case 0:
                    {
                        // WaitForEndOfFrame holds the send until the current frame has finished
                        // rendering.
                        this.CurrentValue = new WaitForEndOfFrame();
                        this.State = ConstantTable.ayn(238547);
                        return ConstantTable.ayn(238571) != 0;
                    }
                    
                    case 1:
                    {
                        if (this.Owner.selectedPlayModeItem == null)
                        {
                            // GetChidren is indexed by a table value, so PlayModeList must have a
                            // child at that index.
                            this.Owner.GetBhvr().PlayModeList.GetChidren()[ConstantTable.ayn(238551)].SendMessage(StringTable.ays(41833), (SendMessageOptions) ConstantTable.ayn(238555));
                        }
                        else
                        {
                            this.Owner.selectedPlayModeItem.SendMessage(StringTable.ays(41833), (SendMessageOptions) ConstantTable.ayn(238559));
                        }
                        // The next state is stored only after the message has been sent.
                        this.State = ConstantTable.ayn(238563);
                        break;
                    }
                }
                return ConstantTable.ayn(238567) != 0;
            }
            
            [DebuggerHidden]
            public void Dispose()
            {
                this.State = ConstantTable.ayn(238575);
            }
            
            [DebuggerHidden]
            public void Reset()
            {
                throw new NotSupportedException();
            }
        }
        
        /// <summary>
        /// Has the same shape as the play-mode enumerator, but the fallback reaches through a child
        /// of MapList and one of its Items.
        /// </summary>
        private sealed class PvpEntryMapCoroutine : System.IDisposable, IEnumerator, IEnumerator<object>
        {
            internal int State;
            internal object CurrentValue;
            internal PvpEntryView Owner;
            
            object IEnumerator<object>.Current
            {
                [DebuggerHidden]
                get { return this.CurrentValue; }
            }
            
            object IEnumerator.Current
            {
                [DebuggerHidden]
                get { return this.CurrentValue; }
            }
            
            public bool MoveNext()
            {
                int num1 = this.State;
                this.State = ConstantTable.ayn(238579);
                switch (num1)
                {
                    case 0:
                    {
                        this.CurrentValue = new WaitForEndOfFrame();
                        this.State = ConstantTable.ayn(238583);
                        return ConstantTable.ayn(238611) != 0;
                    }
                    
                    case 1:
                    {
                        // The child at the table index must be an EndlessPairItem; otherwise the
                        // as-cast gives null before Items is read.
                        if (this.Owner.selectedMapItem == null)
                        {
                            (this.Owner.GetBhvr().MapList.GetChidren()[ConstantTable.ayn(238587)] as EndlessPairItem).Items[ConstantTable.ayn(238591)].SendMessage(StringTable.ays(41833), (SendMessageOptions) ConstantTable.ayn(238595));
                        }
                        else
                        {
                            this.Owner.selectedMapItem.SendMessage(StringTable.ays(41833), (SendMessageOptions) ConstantTable.ayn(238599));
                        }
                        this.State = ConstantTable.ayn(238603);
                        break;
                    }
                }
                return ConstantTable.ayn(238607) != 0;
            }
            
            [DebuggerHidden]
            public void Dispose()
            {
                this.State = ConstantTable.ayn(238615);
            }
            
            [DebuggerHidden]
            public void Reset()
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The handlers are registered on the Bhvr only after base.AddBehaviour has taken it.
        /// </summary>
        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(PvpEntryBhvr.GroupKey.OnClose, CloseWindow);
            // The rule button opens the PKRuleWindow through its own instance.
            GetBhvr().RegisterMessage(PvpEntryBhvr.GroupKey.OnRule, () => BhvrViewBase<PKRuleWindow, PKRuleBhvr>.GetInstance().Show());
            GetBhvr().RegisterMessageOneMessage(PvpEntryBhvr.GroupKey.OnPlayMode, OnPlayMode);
            // The button index is cast straight to EPvpTeamMode, so the order of the buttons must
            // match the order of the enum.
            GetBhvr().RegisterMessageOneMessage(PvpEntryBhvr.GroupKey.OnTeamMode, index => GameContext.GetInstance().GetPvp().teamMode = (EPvpTeamMode)index);
            GetBhvr().RegisterMessage(PvpEntryBhvr.GroupKey.OnCreateRoom, OnCreateRoom);
            // Quick match and search act on the shared Pvp data, which holds the modes OnPlayMode
            // last stored there.
            GetBhvr().RegisterMessage(PvpEntryBhvr.GroupKey.OnQuickMatch, () => GameContext.GetInstance().GetPvp().QuickMatch());
            GetBhvr().RegisterMessage(PvpEntryBhvr.GroupKey.OnSearchRoom, () => GameContext.GetInstance().GetPvp().SearchRoom());
        }

        /// <summary>Opens the entry on the play mode chosen last, the first of the tab at first.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            // Applying playModeIndex again after the base open brings the shared Pvp data and the
            // label back in line each time the window opens.
            OnPlayMode(playModeIndex);
        }

        /// <summary>
        /// Chooses the play mode of the tab (reviveMode) at index: the room's modes and fire mode are
        /// its own.
        /// </summary>
        private void OnPlayMode(int index)
        {
            playModeIndex = index;
            // index must fall within the list for reviveMode; for example, a list of three rows
            // accepts indexes 0 to 2.
            playModeData = CSVData.CSVBase<PvpPlayModeInfoCsv>.Instance.GetPlayModeByTabMode(reviveMode)[index];
            fireMode = playModeData.FireMode;
            CharacterPvpData pvp = GameContext.GetInstance().GetPvp();
            // The shared Pvp data takes the whole row at once: PlayModeData with its PvpMode,
            // PlayMode and PlayMenu, and the fire mode.
            pvp.PlayModeData = playModeData;
            pvp.PvpMode = playModeData.PvpMode;
            pvp.PlayMode = playModeData.PlayMode;
            pvp.PlayMenu = playModeData.PlayMenu;
            pvp.FireMode = fireMode;
            // The label shows the row's MenuName.
            UITools.FillLabel(GetBhvr().PlayModeName, playModeData.MenuName);
        }

        /// <summary>Makes a room for friends of the chosen modes.</summary>
        private void OnCreateRoom()
        {
            CharacterPvpData pvp = GameContext.GetInstance().GetPvp();
            // RoomMode is set before CreateRoom is called, so the room is made in the friend-match
            // mode.
            pvp.RoomMode = EPvpRoomMode.E_PvpRoomMode_FriendMatch;
            pvp.CreateRoom();
        }

        /// <summary>The polling loop that watches the create-room selection.</summary>
        private IEnumerator CreateRoomSelectRoutine()
        {
            // Each call returns a new enumerator in State 0; it runs only once it is handed to a
            // coroutine runner.
            PvpEntrySelectCoroutine routine = new PvpEntrySelectCoroutine();
            routine.State = 0;
            routine.Owner = this;
            return routine;
        }
    }
}
