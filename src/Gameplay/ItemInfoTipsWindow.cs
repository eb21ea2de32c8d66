using UnityEngine;
using UISystem;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with ItemInfoTipsBhvr.
    /// </summary>
    public sealed class ItemInfoTipsWindow : BehaviourLocator<ItemInfoTipsWindow, ItemInfoTipsBhvr>
    {
        private EquipItem equipItem;
    }
}
