namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpSceneNameView window's prefab.
    /// </summary>
    public class PVPSceneNameBhvr : UIBehavior
    {
    }
}
