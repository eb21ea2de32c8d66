using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// The widgets of the TrainingGuideView window's prefab.
    /// </summary>
    public class TrainingGuideBhvr : UIBehavior
    {
        /// <summary>The guides, one per TrainingGuideView.GuideType.</summary>
        public GameObject[] GuideObjs;
    }
}
