/*
 * Shows head properties as base plus bonus on the Bhvr's labels. The values come from the public
 * dictionaries, which this class only reads; the close button hides the window.
 */
using CSVData;
using System.Collections.Generic;
using UISystem;

namespace Gameplay
{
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

        public Dictionary<HeadProperty, List<float>> propertyLevels = new Dictionary<HeadProperty, List<float>>();
        public Dictionary<HeadProperty, float> propertyBase = new Dictionary<HeadProperty, float>();
        public Dictionary<HeadProperty, float> propertyBonus = new Dictionary<HeadProperty, float>();
        /// <summary>
        /// Only the first propertyCount properties are shown (5, property1 to property5), and never
        /// more than there are labels.
        /// </summary>
        public int propertyCount = 0x5;

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(HeadPropertyBhvr.GroupKey.HideBtnMsg, CloseWindow);
        }

        /// <summary>Shows each property's base value with its bonus, one label a property.</summary>
        public override void OpenWindow()
        {
            base.OpenWindow();
            List<UILabel> labels = GetBhvr().HeadIconProperty;
            for (int i = 0; i < propertyCount && i < labels.Count; i++)
            {
                HeadProperty property = (HeadProperty)i;
                float value;
                float bonus;
                // A property missing from either dictionary counts as 0, so base 12 with no bonus
                // shows 12.
                propertyBase.TryGetValue(property, out value);
                propertyBonus.TryGetValue(property, out bonus);
                UITools.FillLabel(labels[i], value + bonus);
            }
        }
    }
}
