using CSVData;
using System.Collections.Generic;
using UISystem;

namespace Gameplay
{
    /// <summary>
    /// Window controller paired with HeadPropertyBhvr.
    /// </summary>
    public sealed class HeadPropertyWindow : BehaviourLocator<HeadPropertyWindow, UISystem.HeadPropertyBhvr>
    {
        public enum HeadProperty
        {
            property1,
            property2,
            property3,
            property4,
            property5,
            property6,
            property7,
            property8
        }

        /// <summary>
        /// Per-property values, one list entry per level.
        /// </summary>
        public Dictionary<HeadProperty, List<float>> propertyLevels = new Dictionary<HeadProperty, List<float>>();
        public Dictionary<HeadProperty, float> propertyBase = new Dictionary<HeadProperty, float>();
        public Dictionary<HeadProperty, float> propertyBonus = new Dictionary<HeadProperty, float>();
        /// <summary>
        /// Five properties in use, although the enum defines eight.
        /// </summary>
        public int propertyCount = 0x5;
    }
}
