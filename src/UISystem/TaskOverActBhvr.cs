namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskOverActView window's prefab.
    /// </summary>
    public class TaskOverActBhvr : UIBehavior
    {
    }
}
