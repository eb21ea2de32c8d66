using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskFinishView window's prefab.
    /// </summary>
    public class TaskFinishBhvr : UIBehavior
    {
        public GameObject SuccessObj;
        public GameObject FailObj;
        /// <summary>Seconds the banner stays up.</summary>
        public float ShowTime;
    }
}
