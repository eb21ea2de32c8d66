using UnityEngine;
using UISystem;
    namespace Gameplay
    {
        /// <summary>
        /// 主界面经验值处理
        /// </summary>
        public sealed class MainProgressBar : BehaviourLocator<MainProgressBar, MainProgressBarBhvr>
        {
            /// <summary>
            /// Progress widget and label that show the experience bar.
            /// </summary>
            private OperatingProgress operatingProgress;
            private OperatingText operatingText;
            private float progressValue = 0;
            private string progressLabel;
            /// <summary>
            /// Set when progressValue or progressLabel changes.
            /// </summary>
            private bool progressChanged = false;
        }
    }
