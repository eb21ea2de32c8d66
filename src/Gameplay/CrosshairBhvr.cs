/*
 * Drives the crosshair overlay. It opens and closes the window, shows or hides the cross lines,
 * and on a hit shows the four hit marks until a deadline that Tick checks each frame.
 */
using UnityEngine;
using UISystem;

namespace Gameplay
{    
    /// <summary>
    /// Adds nothing to CrosshairSlotBase; it exists as a separate type.
    /// </summary>
    public sealed class CrosshairTarget : CrosshairSlotBase
    {
    }

    /// <summary>
    /// Adds nothing to CrosshairSlotBase; it exists as a separate type.
    /// </summary>
    public sealed class CrosshairReticle : CrosshairSlotBase
    {
    }

    public sealed class CrosshairPanel : BehaviourLocator<CrosshairPanel, UISystem.CrosshairBhvr>  
    {   
        public delegate void AimCallBack(); 
        
        CrosshairSlotBase mInitAimData;
        CrosshairSlotBase mAimData;
        AimCallBack mCallBack;
        float mMoveSpeedRate;
        bool bNetMode = false;

        /// <summary>
        /// Reads and writes bNetMode and does nothing else.
        /// </summary>
        public bool IsNetMode
        {
            get { return bNetMode; }
            set { bNetMode = value; }
        }

        /// <summary>The Time.time at which the hit marks go again.</summary>
        private float mHitHideTime;

        /// <summary>Opens the crosshair.</summary>
        public void Show()
        {
            OpenWindow();
        }

        /// <summary>Closes the crosshair.</summary>
        public void Hide()
        {
            CloseWindow();
        }

        /// <summary>Shows the hit marks for AutoHideTime seconds.</summary>
        public void OnHit()
        {
            SetHitMarks(true);
            // A new hit moves the deadline forward, so rapid hits keep the marks shown until
            // AutoHideTime after the last hit.
            mHitHideTime = Time.time + AutoHideTime;
        }

        /// <summary>Hides the crosshair lines.</summary>
        public void ShowNothingCrossHair()
        {
            SetCrossLines(false);
        }

        /// <summary>Shows the crosshair lines.</summary>
        public void ShowThreeTypeCrossHair()
        {
            SetCrossLines(true);
        }

        public override void Tick()
        {
            base.Tick();
            // 0 means no hit is pending. Resetting it to 0 makes the marks hide once, not on every
            // frame.
            if (mHitHideTime > 0f && Time.time >= mHitHideTime)
            {
                mHitHideTime = 0f;
                SetHitMarks(false);
            }
        }

        private void SetHitMarks(bool show)
        {
            CrosshairBhvr bhvr = GetBhvr();
            // Both helpers do nothing while the behaviour is missing.
            if (bhvr == null)
            {
                return;
            }
            UITools.SetActive(bhvr.HitLeftDown.gameObject, show);
            UITools.SetActive(bhvr.HitLeftUp.gameObject, show);
            UITools.SetActive(bhvr.HitRightDown.gameObject, show);
            UITools.SetActive(bhvr.HitRightUp.gameObject, show);
        }

        private void SetCrossLines(bool show)
        {
            CrosshairBhvr bhvr = GetBhvr();
            if (bhvr == null)
            {
                return;
            }
            UITools.SetActive(bhvr.CrosshairCenter.gameObject, show);
            UITools.SetActive(bhvr.CrosshairDown.gameObject, show);
            UITools.SetActive(bhvr.CrosshairLeft.gameObject, show);
            UITools.SetActive(bhvr.CrosshairRight.gameObject, show);
            UITools.SetActive(bhvr.CrosshairUp.gameObject, show);
        }
    }
}
