using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with FpsExperienceBhvr.
    /// </summary>
    public sealed class FpsExperienceWindow : BehaviourLocator<FpsExperienceWindow, FpsExperienceBhvr>
    {
    }
}
