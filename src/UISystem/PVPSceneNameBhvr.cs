namespace UISystem
{
    /// <summary>
    /// The widgets of the PvpSceneNameView window's prefab.
    /// </summary>
    public class PVPSceneNameBhvr : UIBehavior
    {
        /// <summary>The match map's name, faded in.</summary>
        public UILabel SceneName;
    }
}
