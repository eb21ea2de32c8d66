namespace UISystem
{
    /// <summary>
    /// The widgets of the OtherInfo window's prefab.
    /// </summary>
    public class OtherInfoBhvr : UIBehavior
    {
    }
}
