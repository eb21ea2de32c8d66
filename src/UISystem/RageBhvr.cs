namespace UISystem
{
    /// <summary>
    /// The widgets of the RagePanel window's prefab.
    /// </summary>
    public class RageBhvr : UIBehavior
    {
    }
}
