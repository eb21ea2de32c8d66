namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskNewTimerView window's prefab.
    /// </summary>
    public class TaskNewTimerBhvr : UIBehavior
    {
    }
}
