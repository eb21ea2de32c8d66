namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpHpView window's prefab.
    /// </summary>
    public class PVPHPBhvr : UIBehavior
    {
    }
}
