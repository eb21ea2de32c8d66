using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskCounterView window's prefab.
    /// </summary>
    public class TaskCounterBhvr : UIBehavior
    {
        /// <summary>The icons, one per TaskCounterView.Type.</summary>
        public GameObject[] TypeObjs;
        public UILabel CountText;
    }
}
