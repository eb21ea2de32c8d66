namespace UISystem
{
    /// <summary>
    /// The widgets of the ScreenBloodPanel window's prefab.
    /// </summary>
    public class ScreenBloodBhvr : UIBehavior
    {
    }
}
