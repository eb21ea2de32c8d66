namespace UISystem
{
    /// <summary>
    /// The widgets of the VipFeatView window's prefab.
    /// </summary>
    public class VipFeatBhvr : UIBehavior
    {
    }
}
