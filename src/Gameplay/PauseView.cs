namespace Gameplay
{
    using GameBase;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using UISystem;
    using UnityEngine;
    
    public sealed partial class PauseView : BehaviourLocator<PauseView, PauseBhvr>
    {
        public EEquipOrder equipOrder;
        public SwitchAutoManualPanel.FireMode CurrentFireMode;
        
        /// <summary>
        /// Waits one end-of-frame, then calls ApplyPauseSettings once. It follows the same state
        /// pattern as the PVP pause iterator.
        /// </summary>
        private sealed class PauseWaitCoroutine : System.IDisposable, IEnumerator, IEnumerator<object>
        {
            internal int State;
            internal object CurrentValue;
            internal PauseView Owner;
            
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
                // Overwritten before dispatch, so calling again after completion ends the
                // sequence.
                this.State = ConstantTable.ayn(238487);
                switch (num1)
                {
                    case 0:
                    {
                        this.CurrentValue = new WaitForEndOfFrame();
                        this.State = ConstantTable.ayn(238491);
                        return ConstantTable.ayn(238503) != 0;
                    }
                    
                    case 1:
                    {
                        // Settings are applied after the frame is drawn, not in the frame that
                        // started the coroutine.
                        this.Owner.ApplyPauseSettings();
                        this.State = ConstantTable.ayn(238495);
                        break;
                    }
                }
                return ConstantTable.ayn(238499) != 0;
            }
            
            [DebuggerHidden]
            public void Dispose()
            {
                // Disposing stops any remaining step.
                this.State = ConstantTable.ayn(238507);
            }
            
            [DebuggerHidden]
            public void Reset()
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>Opens the pause menu of a PvP game.</summary>
        public void OpenPvpPause()
        {
            BehaviourLocator<PvpPauseView, PVPPauseBhvr>.GetInstance().OpenWindow();
        }

        /// <summary>Opens the pause menu when the application is put in the background; the game pauses at the end of the frame.</summary>
        public void OpenPatch()
        {
            OpenWindow();
            PauseWaitCoroutine routine = new PauseWaitCoroutine();
            routine.Owner = this;
            CoroutineUtil.StartCoroutine(routine);
        }

        private void ApplyPauseSettings()
        {
            TimeSource.Pause();
            mPaused = true;
        }

        /// <summary>Whether ApplyPauseSettings stopped the game since the menu opened.</summary>
        private bool mPaused;

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(PauseBhvr.GroupKey.OnResume, OnResume);
            GetBhvr().RegisterMessage(PauseBhvr.GroupKey.OnQuit, OnQuit);
        }

        /// <summary>Back to the level: the menu closes, and the game runs again if the menu stopped it.</summary>
        private void OnResume()
        {
            CloseWindow();
            if (mPaused)
            {
                mPaused = false;
                TimeSource.Resume();
            }
        }

        /// <summary>
        /// Gives the level up: it fails as a refused revive fails it, and the settler reports the
        /// failure and leads back to the hall.
        /// </summary>
        private void OnQuit()
        {
            CloseWindow();
            mPaused = false;
            GamePlay play = GameFlow.GetInstance().GetGamePlay();
            if (play != null)
            {
                play.OutlandFailed();
            }
        }
    }
}
