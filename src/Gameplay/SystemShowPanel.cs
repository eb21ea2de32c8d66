/*
 * Queues system messages and shows them one at a time. ShowSystemMsg adds a message and sorts the
 * queue by ascending weight, so ShowNext always takes the last entry. Tick calls ShowNext whenever
 * mWaitTimer has passed. An entry leaves the queue once its mLastTime count reaches zero, and an
 * empty queue closes the window.
 */
namespace Gameplay
{
    using System.Collections.Generic;
    using UnityEngine;

    public sealed class SystemShowPanel : BehaviourLocator<SystemShowPanel, UISystem.SystemShowBhvr>
    {
        private List<TextInfo> mTexts = new List<TextInfo>();
        private bool mUpdate;
        private float mWaitTimer;
        private bool mIsCanDisplay;

        public SystemShowPanel()
        {
        }
        
        public class TextInfo
        {
            public int Weights;
            public uint mLastTime;
            public string mText;

            public TextInfo()
            {
            }
        }

        public class CmpareWeight : IComparer<TextInfo>
        {
            public CmpareWeight()
            {
            }

            /// <summary>
            /// Sorts by Weights, lowest first. List.Sort is not stable, so messages of equal weight
            /// may come out in any order.
            /// </summary>
            public int Compare(TextInfo a, TextInfo b)
            {
                if (a.Weights < b.Weights)
                {
                    return -1;
                }
                if (a.Weights > b.Weights)
                {
                    return 1;
                }
                return 0;
            }
        }

        /// <summary>
        /// Queues a system message (a Localization key); the heaviest message shows first, each for the
        /// Bhvr's ShowTime seconds, lastTime times.
        /// </summary>
        public void ShowSystemMsg(string key, int weights, uint lastTime = 1)
        {
            TextInfo info = new TextInfo();
            info.mText = Localization.Get(key);
            info.Weights = weights;
            info.mLastTime = lastTime;
            mTexts.Add(info);
            mTexts.Sort(new CmpareWeight());
            mUpdate = true;
            mIsCanDisplay = true;
            // When the window is already showing, the new message waits for Tick. Otherwise it is
            // shown at once.
            if (!isActive)
            {
                ShowNext();
            }
        }

        /// <summary>Changes to the next message when the shown one's time is up, and closes when none is left.</summary>
        public override void Tick()
        {
            base.Tick();
            if (isActive && mIsCanDisplay && Time.time >= mWaitTimer)
            {
                ShowNext();
            }
        }

        private void ShowNext()
        {
            if (mTexts.Count == 0)
            {
                mIsCanDisplay = false;
                CloseWindow();
                return;
            }
            // Tracing an entry with lastTime 2: it is shown, decremented to 1 and kept, then shown
            // again on the next change, decremented to 0 and removed.
            TextInfo info = mTexts[mTexts.Count - 1];
            info.mLastTime--;
            if (info.mLastTime == 0)
            {
                mTexts.RemoveAt(mTexts.Count - 1);
            }
            UISystem.SystemShowBhvr bhvr = GetBhvr();
            if (bhvr != null)
            {
                UISystem.UITools.FillLabel(bhvr.MsgText, info.mText);
                mWaitTimer = Time.time + bhvr.ShowTime;
            }
            mUpdate = false;
            OpenWindow();
        }
    }
}
