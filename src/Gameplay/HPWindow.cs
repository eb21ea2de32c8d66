using CSVData;
using GameUpdate;
using UISystem;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for the HP bar, paired with HPBhvr.
    /// </summary>
    public sealed class HPWindow : BehaviourLocator<HPWindow, UISystem.HPBhvr>
    {
        /// <summary>
        /// Fraction moved per step as the shown HP approaches targetHp.
        /// </summary>
        private float hpStep = 0.02f;
        protected int currentHp;
        private float targetHp = 0;
        private float hpTimer = 0;
    }
}
