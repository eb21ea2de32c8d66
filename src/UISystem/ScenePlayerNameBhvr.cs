namespace UISystem
{
    /// <summary>
    /// The widgets of the ScenePlayerNamePanel window's prefab.
    /// </summary>
    public class ScenePlayerNameBhvr : UIBehavior
    {
    }
}
