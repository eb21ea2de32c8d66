namespace UISystem
{
    /// <summary>
    /// The widgets of the SelectPropsPanel window's prefab.
    /// </summary>
    public class SelectPropsBhvr : UIBehavior
    {
    }
}
