namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskView window's prefab.
    /// </summary>
    public class TaskBhvr : UIBehavior
    {
    }
}
