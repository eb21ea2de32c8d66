/*
 * Shows the PvP match prompts. ShowBeginPrompt and ShowSuperTimePrompt each open the window and
 * start an enumerator. The enumerator waits, then activates a tween object and restarts the tween
 * from its beginning. The begin prompt waits a table-given time, and the super-time prompt waits
 * initTime seconds.
 */
namespace Gameplay
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using UISystem;
    using UnityEngine;
    
    public sealed class PvpPromptView : BehaviourLocator<PvpPromptView, PVPPromptBhvr>
    {
        public float ShowDelay;
        public float HideDelay;
        public float FadeDuration;
        
        /// <summary>
        /// Waits a table-given number of seconds, then activates BeginGameTween's object and
        /// replays the tween.
        /// </summary>
        private sealed class PromptBeginTweenCoroutine : System.IDisposable, IEnumerator, IEnumerator<object>
        {
            internal int State;
            internal object CurrentValue;
            internal PvpPromptView Owner;
            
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
                this.State = ConstantTable.ayn(238427);
                switch (num1)
                {
                    case 0:
                    {
                        // The wait length comes from the constant table, not from initTime or
                        // ShowDelay.
                        this.CurrentValue = new WaitForSeconds(ConstantTable.nif(238431));
                        this.State = ConstantTable.ayn(238435);
                        return ConstantTable.ayn(238451) != 0;
                    }
                    
                    case 1:
                    {
                        // The tween's object is activated first, then the tween is reset, so the
                        // tween replays from its start each time the prompt shows.
                        UITools.SetActive(this.Owner.GetBhvr().BeginGameTween.gameObject, ConstantTable.ayn(238439) != 0);
                        this.Owner.GetBhvr().BeginGameTween.ResetToBeginning();
                        this.State = ConstantTable.ayn(238443);
                        break;
                    }
                }
                return ConstantTable.ayn(238447) != 0;
            }
            
            [DebuggerHidden]
            public void Dispose()
            {
                this.State = ConstantTable.ayn(238455);
            }
            
            [DebuggerHidden]
            public void Reset()
            {
                throw new NotSupportedException();
            }
        }
        
        /// <summary>
        /// Same shape as the begin enumerator, but the wait comes from SuperTime and the super-time
        /// objects are used.
        /// </summary>
        private sealed class PromptSuperTweenCoroutine : System.IDisposable, IEnumerator, IEnumerator<object>
        {
            /// <summary>
            /// Seconds to wait before the super-time tween, set from initTime.
            /// </summary>
            internal float SuperTime;
            internal int State;
            internal object CurrentValue;
            internal float WaitSeconds;
            internal PvpPromptView Owner;
            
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
                this.State = ConstantTable.ayn(238459);
                switch (num1)
                {
                    case 0:
                    {
                        // WaitForSeconds counts scaled time; for example, an initTime of 3 shows
                        // the tween after about three seconds of game time.
                        this.CurrentValue = new WaitForSeconds(this.SuperTime);
                        this.State = ConstantTable.ayn(238463);
                        return ConstantTable.ayn(238479) != 0;
                    }
                    
                    case 1:
                    {
                        // SuperTimeObj is the object activated, while BeginSuperTween is the tween
                        // that is reset.
                        UITools.SetActive(this.Owner.GetBhvr().SuperTimeObj.gameObject, ConstantTable.ayn(238467) != 0);
                        this.Owner.GetBhvr().BeginSuperTween.ResetToBeginning();
                        this.State = ConstantTable.ayn(238471);
                        break;
                    }
                }
                return ConstantTable.ayn(238475) != 0;
            }
            
            [DebuggerHidden]
            public void Dispose()
            {
                this.State = ConstantTable.ayn(238483);
            }
            
            [DebuggerHidden]
            public void Reset()
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>Opens the prompt and shows the begin-game tween after its delay.</summary>
        public void ShowBeginPrompt(float initTime = 0f)
        {
            OpenWindow();
            // The initTime argument is not passed on here; the begin wait is fixed by the table.
            PromptBeginTweenCoroutine routine = new PromptBeginTweenCoroutine();
            routine.Owner = this;
            CoroutineUtil.StartCoroutine(routine);
        }

        /// <summary>Opens the prompt and shows the super-time tween after initTime seconds.</summary>
        public void ShowSuperTimePrompt(float initTime = 0f)
        {
            OpenWindow();
            // Each call starts its own enumerator, so two calls close together reset the tween
            // twice.
            PromptSuperTweenCoroutine routine = new PromptSuperTweenCoroutine();
            routine.Owner = this;
            routine.SuperTime = initTime;
            CoroutineUtil.StartCoroutine(routine);
        }
    }
}
