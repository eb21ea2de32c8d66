namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskOverMainMapView window's prefab.
    /// </summary>
    public class TaskOverMainMapBhvr : UIBehavior
    {
    }
}
