namespace UISystem
{
    /// <summary>
    /// The widgets of the WaitingDataView window's prefab.
    /// </summary>
    public class WaitingDataBhvr : UIBehavior
    {
    }
}
