namespace Gameplay
{
    using System.Collections.Generic;
    using UnityEngine;

    public sealed class TargetShowPanel : BehaviourLocator<TargetShowPanel, UISystem.TargetShowBhvr>
    {
        /// <summary>
        /// Hint entries are keyed by int, and each one carries its own timer and format parameters.
        /// </summary>
        private Dictionary<int, _Item> mItems = new Dictionary<int, _Item>();
        public bool IsVisible;

        public TargetShowPanel()
        {
        }

        private sealed class _Item
        {
            public CSVData.MessageInfo mData;

            public object[] param;
            public float mTimer;
        }
    }
}
