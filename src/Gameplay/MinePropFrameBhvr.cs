/*
 * Declares the airship kinds, fight, trade and all, and a prop window that closes on its hide
 * button. The window records the airship kind chosen on a type button, cast from the int the
 * prefab sends.
 */
using UnityEngine;
using UISystem;
namespace Gameplay
{
    public enum EAirShipType
    {
        AT_Fight,
        AT_Trade,
        AT_All
    };
    public sealed class MinePropView : BehaviourLocator<MinePropView, MinePropBhvr>
    {
        private EAirShipType airShipType = EAirShipType.AT_Fight;

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(MinePropBhvr.GroupKey.OnHideBtn, CloseWindow);
            GetBhvr().RegisterMessageOneMessage(MinePropBhvr.GroupKey.OnPropTypeBtn, type => airShipType = (EAirShipType)type);
        }
    }
}
