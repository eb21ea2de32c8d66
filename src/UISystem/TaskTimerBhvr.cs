namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskTimerView window's prefab.
    /// </summary>
    public class TaskTimerBhvr : UIBehavior
    {
        public UILabel TimeText;
    }
}
