using UnityEngine;
using Font=UnityEngine.Font;

namespace Gameplay
{
    /// <summary>
    /// Window controller for level-up display, paired with LevelUpBhvr.
    /// </summary>
    public sealed class LevelUpWindow : BehaviourLocator<LevelUpWindow, UISystem.LevelUpBhvr>
    {
        public int levelUpCount;
        public float levelUpTimer;
        public bool isLevelUpReady = false;
    }
}
