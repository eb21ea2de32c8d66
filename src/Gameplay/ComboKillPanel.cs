using UnityEngine;
using UISystem;

namespace Gameplay
{
    public sealed class ComboKillPanel : BehaviourLocator<ComboKillPanel, ComboKillBhvr>   
    {
        /// <summary>
        /// mNum is the current combo count. killTimeSpan is how many seconds may pass between kills
        /// before the combo ends.
        /// </summary>
        private int mNum = 0; 
        private float killTimeSpan = 2.0f;
        private float perKillTime = 0.0f;
        private bool IsPlaying = false;
        private float startTime = 0.0f;
        /// <summary>
        /// spanTime is the time step of the effect. scaleTime tracks the scale-up and scale-back
        /// animation.
        /// </summary>
        private float spanTime = 0.2f;

        private bool bScale = false;
        private bool bScaleBack = false;
        private float scaleTime = 0;        


        /// <summary>
        /// The player killed a monster: a kill within killTimeSpan of the last one adds to the
        /// combo, otherwise a new combo starts; the panel shows the count.
        /// </summary>
        public void AddComboKill(uint weaponUniqueId, HitBoxPos hitPos)
        {
            float now = TimeSource.GetTime(false);
            if (IsPlaying && now - perKillTime <= killTimeSpan)
            {
                mNum++;
            }
            else
            {
                mNum = 1;
                startTime = now;
            }
            perKillTime = now;
            IsPlaying = true;
            OpenWindow();
            GetBhvr().NumberCtrl.SetNumber(mNum);
        }

        /// <summary>Ends the combo and hides the panel once killTimeSpan passes without a kill.</summary>
        public override void Tick()
        {
            base.Tick();
            if (IsPlaying && TimeSource.GetTime(false) - perKillTime > killTimeSpan)
            {
                IsPlaying = false;
                mNum = 0;
                CloseWindow();
            }
        }
    }
}
