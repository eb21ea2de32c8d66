/*
 * Runs the PvP pause menu. AddBehaviour registers resume and quit. Resume closes the menu through
 * a coroutine that waits until the end of the frame. Quit closes the menu at once, sets the player
 * to the hold state in the Pvp data and returns to the hall. Unlike the single-player pause, this
 * menu never stops game time.
 */
namespace Gameplay
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using UISystem;
    using UnityEngine;
    
    public sealed partial class PvpPauseView : BehaviourLocator<PvpPauseView, PVPPauseBhvr>
    {
        /// <summary>
        /// Yields a WaitForEndOfFrame on its first step and calls ClosePauseMenu on the next step.
        /// </summary>
        private sealed class PvpPauseCoroutine : System.IDisposable, IEnumerator, IEnumerator<object>
        {
            internal int State;
            internal object CurrentValue;
            internal PvpPauseView Owner;
            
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
                // The state for this step is read before State is overwritten with a table value.
                int num1 = this.State;
                this.State = ConstantTable.ayn(238403);
                switch (num1)
                {
                    case 0:
                    {
                        this.CurrentValue = new WaitForEndOfFrame();
                        this.State = ConstantTable.ayn(238407);
                        return ConstantTable.ayn(238419) != 0;
                    }
                    
                    case 1:
                    {
                        // Closing happens here, after the frame in which resume was pressed has
                        // ended.
                        this.Owner.ClosePauseMenu();
                        this.State = ConstantTable.ayn(238411);
                        break;
                    }
                }
                return ConstantTable.ayn(238415) != 0;
            }
            
            [DebuggerHidden]
            public void Dispose()
            {
                this.State = ConstantTable.ayn(238423);
            }
            
            /// <summary>
            /// Restarting is not supported; OnResume creates a new enumerator each time.
            /// </summary>
            [DebuggerHidden]
            public void Reset()
            {
                throw new NotSupportedException();
            }
        }

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(PVPPauseBhvr.GroupKey.OnResume, OnResume);
            GetBhvr().RegisterMessage(PVPPauseBhvr.GroupKey.OnQuit, OnQuit);
        }

        /// <summary>Goes back to the match: the menu closes after this frame.</summary>
        private void OnResume()
        {
            // Each press of resume starts its own enumerator.
            PvpPauseCoroutine routine = new PvpPauseCoroutine();
            routine.Owner = this;
            CoroutineUtil.StartCoroutine(routine);
        }

        /// <summary>Leaves the match for the hall: the player is out of the room.</summary>
        private void OnQuit()
        {
            // The menu closes and the player state is set before ReturnToHall leaves the match.
            ClosePauseMenu();
            // EStateHold marks the player as out of the room in the shared Pvp data.
            GameContext.GetInstance().GetPvp().OnPlayerStateChange(CharacterPvpData.PlayerState.EStateHold);
            GameFlow.ReturnToHall();
        }

        /// <summary>Closes the pause menu.</summary>
        public void ClosePauseMenu()
        {
            CloseWindow();
        }
    }
}
