using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Window controller for equipment level-up, paired with EquipLevelUpBhvr.
    /// </summary>
    public sealed class EquipLevelUpWindow : BehaviourLocator<EquipLevelUpWindow, EquipLevelUpBhvr>
    {
        private EquipItem targetItem;
        private int selectedIndex = 0;
        /// <summary>
        /// One count per experience level, so the array length always equals EquipStore.FAMILY_COUNT.
        /// </summary>
        private uint[] expItemCounts = new uint[EquipStore.FAMILY_COUNT];
        public bool isPressing = false;
        public uint levelCount = 0;
        private bool isMaxLevel = false;
        private EEquipExpFamily expFamily;
        private EPressType pressType;
        private uint pressItemId;
        private float pressTime;
        private uint pressCount;
        /// <summary>
        /// Seconds a press must be held before repeating begins.
        /// </summary>
        private float pressDelay = 0.5f;
        private float pressTimer;
        /// <summary>
        /// Seconds between repeats once holding has started; with the values shown, a 1.0 s hold
        /// gives about five repeats after the 0.5 s delay.
        /// </summary>
        private float pressInterval = 0.1f;

        /// <summary>
        /// Whether a held button adds or removes items.
        /// </summary>
        private enum EPressType
        {
            PressAdd,
            PressSub
        }
    }
}
