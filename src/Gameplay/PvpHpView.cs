namespace Gameplay
{
    using UISystem;
    using UnityEngine;
    
    /// <summary>
    /// Health display. displayHp trails CurrentHp over time, so the bar can lag the real value.
    /// </summary>
    public sealed class PvpHpView : BehaviourLocator<PvpHpView, PVPHPBhvr>
    {
        protected int CurrentHp;
        private float displayHp;
        private float lerpTimer;
        protected int MaxHp = ConstantTable.ayn(143908);
        /// <summary>
        /// lerpSpeed and MaxHp come from the table at construction and are not re-read.
        /// </summary>
        private float lerpSpeed = ConstantTable.nif(143912);
    }
}
