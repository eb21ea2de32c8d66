/*
 * Holds a net-mode flag and an enum of health-change types: add and subtract.
 */
using UnityEngine;

namespace Gameplay
{
    public sealed class BloodChangePanel : BehaviourLocator<BloodChangePanel, UISystem.BloodChangeBhvr>
    {
        private bool isNetMode = false;

        public enum EBloodChangeType
        {
            E_HpChangeType_Add,
            E_HpChangeType_Sub,
        }
    }
}
