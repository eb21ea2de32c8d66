using UnityEngine;
using UISystem;

namespace Gameplay
{
    /// <summary>
    /// Holds the current and previous equipment and the attribute values shown for them.
    /// </summary>
    public sealed class CharacterAttributesPanel : BehaviourLocator<CharacterAttributesPanel, UISystem.CharacterAttributesBhvr>
    {
        private EquipItem curEquip;
        private EquipItem lastEquip;

        public float DamageValue;
        public float FireRateValue;
        public float AccurateValue;
        public float CriticalValue;
        public float AmmoValue;
        public float ClipValue;
        public float ReloadValue;
        /// <summary>
        /// Progress of the attribute animation.
        /// </summary>
        private float speed;
        
    }
}
