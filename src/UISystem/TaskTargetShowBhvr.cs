namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskTargetShowView window's prefab.
    /// </summary>
    public class TaskTargetShowBhvr : UIBehavior
    {
        /// <summary>Seconds a target message stays up.</summary>
        public float ShowTime;
        public UILabel TargetText;
    }
}
