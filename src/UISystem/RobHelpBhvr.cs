namespace UISystem
{
    /// <summary>
    /// The widgets of the RobHelpPanel window's prefab.
    /// </summary>
    public class RobHelpBhvr : UIBehavior
    {
    }
}
