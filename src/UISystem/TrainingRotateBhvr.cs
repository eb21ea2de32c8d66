using UnityEngine;

namespace UISystem
{
    /// <summary>
    /// The widgets of the TrainingRotateView window's prefab.
    /// </summary>
    public class TrainingRotateBhvr : UIBehavior
    {
        public GameObject RightBoard;
    }
}
