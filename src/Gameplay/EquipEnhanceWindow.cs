using CSVData;
using UISystem;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for equipment enhancement, paired with EquipEnhanceBhvr.
    /// </summary>
    public sealed class EquipEnhanceWindow : BehaviourLocator<EquipEnhanceWindow, EquipEnhanceBhvr>
    {
        private EquipEnhanceLvlUpCtrl lvlUpCtrl;
        private EquipItem selectedItem;
    }
}
