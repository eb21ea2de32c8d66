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

            /// <summary>Whether the bar shows 1 minus the progress.</summary>
            private bool reverse;

            /// <summary>
            /// Shows the bar, which then follows progress and text each frame; reverse fills it
            /// the other way, showSpin shows the spinning icon.
            /// </summary>
            public void Show(OperatingProgress progress, OperatingText text, bool reverse, bool showSpin)
            {
                operatingProgress = progress;
                operatingText = text;
                this.reverse = reverse;
                OpenWindow();
                if (win != null)
                {
                    GetBhvr().SpinIcon.gameObject.SetActive(showSpin);
                }
                Tick();
            }

            /// <summary>Reads progress and text and writes them to the bar when they changed.</summary>
            public override void Tick()
            {
                base.Tick();
                if (!isActive || operatingProgress == null)
                {
                    return;
                }
                float value = operatingProgress();
                if (reverse)
                {
                    value = 1f - value;
                }
                string label = operatingText == null ? string.Empty : operatingText();
                progressChanged = value != progressValue || label != progressLabel;
                progressValue = value;
                progressLabel = label;
                if (progressChanged && win != null)
                {
                    GetBhvr().Slider.value = progressValue;
                    GetBhvr().Text.text = progressLabel;
                }
            }
        }
    }
