using UnityEngine;
using Engine;
using UnityEngine.Events;
using UISystem;
using Engine.Utility;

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
