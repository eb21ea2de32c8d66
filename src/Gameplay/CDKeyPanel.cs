using UISystem;
using UnityEngine;

namespace Gameplay
{
    public sealed class CDKeyPanel : BehaviourLocator<CDKeyPanel, CDKeyBhvr>
    {
        /// <summary>
        /// Starts empty until the player types a key.
        /// </summary>
        private string _cdKeyContent = "";
    }
}
