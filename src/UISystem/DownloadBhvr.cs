/*
 * Holds the download screen's progress slider, wait button and percent, title and count labels,
 * with close and reconnect actions.
 */
using ResKit;
using UnityEngine;

namespace UISystem
{
    public class DownloadBhvr : UIBehavior
    {
        public enum GroupKey
        {
            Close,
            OnReconnect
        }

        public UISlider MainProc;
        public UIButton WaitBtn;
        public UILabel PercentLabel;
        public UILabel Title;
        public UILabel CountLabel;
    }
}
