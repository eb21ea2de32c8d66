namespace UISystem
{
    /// <summary>
    /// The widgets of the RobPanel window's prefab.
    /// </summary>
    public class RobBhvr : UIBehavior
    {
    }
}
