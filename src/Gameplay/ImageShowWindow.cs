using UISystem;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with ImageShowBhvr.
    /// </summary>
    public sealed class ImageShowWindow : BehaviourLocator<ImageShowWindow, UISystem.ImageShowBhvr>
    {
        private EquipItem equipItem;
    }
}
