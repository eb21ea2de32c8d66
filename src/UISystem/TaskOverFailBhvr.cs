namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskOverFailView window's prefab.
    /// </summary>
    public class TaskOverFailBhvr : UIBehavior
    {
    }
}
