namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskOverNoEndView window's prefab.
    /// </summary>
    public class TaskOverNoEndBhvr : UIBehavior
    {
    }
}
