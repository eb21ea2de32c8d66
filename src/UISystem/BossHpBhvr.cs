/*
 * Holds a boss health display: three progress bars, a name label, a head image and a stage label.
 */
using UnityEngine;

namespace UISystem
{
    public class BossHpBhvr : UIBehavior
    {
        public UISlider ProgressBar1;
        public UISlider ProgressBar2;
        public UISlider ProgressBar3;

        public UILabel NameLabel;

        public UISprite HeadImage;

        public UILabel StageLabel;
    }
}
