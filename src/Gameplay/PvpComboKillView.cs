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
    }
}
