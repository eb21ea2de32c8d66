using UnityEngine;
using CSVData;

namespace Gameplay
{
    /// <summary>
    /// Window controller for achievement tips, paired with GetAchieveTipBhvr.
    /// </summary>
    public sealed class AchieveTipWindow : BehaviourLocator<AchieveTipWindow, UISystem.GetAchieveTipBhvr>
    {
    }
}
