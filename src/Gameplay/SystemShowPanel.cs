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
            /// <summary>
            /// Weights decides the display order; CmpareWeight sorts lower weights first.
            /// </summary>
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
            /// Equal weights return 0, so List.Sort gives no set order between them.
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
    }
}
