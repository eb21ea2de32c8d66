using CSVData;
using UISystem;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for the game hall, paired with GameHallBhvr.
    /// </summary>
    public sealed class GameHallWindow : BehaviourLocator<GameHallWindow, UISystem.GameHallBhvr>
    {
        /// <summary>
        /// Energy spent per run, five unless changed elsewhere.
        /// </summary>
        public int energyCost = 5;
        private EquipItem equipItem = new EquipItem();
        private int energyValue = 0;
        private int maxEnergy = 0;
        private int refreshCount = 0;
        private float refreshInterval;
    }
}
