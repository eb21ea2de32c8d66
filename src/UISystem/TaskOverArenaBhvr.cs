namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskOverArenaView window's prefab.
    /// </summary>
    public class TaskOverArenaBhvr : UIBehavior
    {
    }
}
