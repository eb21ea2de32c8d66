namespace Gameplay
{
    using UISystem;
    using UnityEngine;
    
    /// <summary>
    /// Kill-streak state. The combo window and show duration are loaded from ConstantTable once,
    /// when the view is constructed.
    /// </summary>
    public sealed class PvpComboKillView : BehaviourLocator<PvpComboKillView, PVPComboKillBhvr>
    {
        public int ComboKillCount;
        private float elapsedTime;
        private bool isShowing;
        private float showTimer;
        private bool isBonusShown;
        private bool isCounting;
        public bool IsBonusReady;
        public bool IsFinished;
        /// <summary>
        /// Read at field initialisation, so changing the table entry later has no effect on an
        /// existing view.
        /// </summary>
        private float comboInterval = ConstantTable.nif(143604);
        private float showDuration = ConstantTable.nif(143608);

        /// <summary>
        /// The main player killed someone: a kill within comboInterval of the last one adds to the
        /// streak, otherwise a new streak starts; the streak is shown for showDuration.
        /// </summary>
        public void AddComboKill(uint weaponTypeId, HitBoxPos hitboxPos)
        {
            if (isCounting && elapsedTime <= comboInterval)
            {
                ComboKillCount++;
            }
            else
            {
                ComboKillCount = 1;
            }
            isCounting = true;
            elapsedTime = 0f;
            isShowing = true;
            showTimer = 0f;
            OpenWindow();
        }

        /// <summary>Ends the streak after comboInterval and hides it after showDuration.</summary>
        public override void Tick()
        {
            base.Tick();
            if (isCounting)
            {
                elapsedTime += Time.deltaTime;
                if (elapsedTime > comboInterval)
                {
                    isCounting = false;
                }
            }
            if (isShowing)
            {
                showTimer += Time.deltaTime;
                if (showTimer >= showDuration)
                {
                    isShowing = false;
                    CloseWindow();
                }
            }
        }
    }
}
