using UnityEngine;
using UnityEngine.Events;
using Engine.Utility;
using Engine.Network;
using ZhuXian2;
using Miss9;
using UnityEngine.UI;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with FpsExperienceBhvr.
    /// </summary>
    public sealed class FpsExperienceWindow : BehaviourLocator<FpsExperienceWindow, FpsExperienceBhvr>
    {
    }
}
