namespace UISystem
{
    /// <summary>
    /// The widgets of the PkView window's prefab.
    /// </summary>
    public class PKBhvr : UIBehavior
    {
    }
}
