using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with ImageChangeBhvr.
    /// </summary>
    public sealed class ImageChangeWindow : BehaviourLocator<ImageChangeWindow, ImageChangeBhvr>
    {
        public EquipItem imageHelper;
    }
}
