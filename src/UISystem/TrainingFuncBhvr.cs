using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// The widgets of the TrainingFuncView window's prefab.
    /// </summary>
    public class TrainingFuncBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnOKClick,
        }

        /// <summary>The pages, one per TrainingFuncView.FuncType.</summary>
        public GameObject[] FuncObjs;
    }
}
