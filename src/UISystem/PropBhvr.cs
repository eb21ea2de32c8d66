namespace UISystem
{
    /// <summary>
    /// The widgets of the PropView window's prefab.
    /// </summary>
    public class PropBhvr : UIBehavior
    {
    }
}
