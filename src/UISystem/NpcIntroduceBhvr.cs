namespace UISystem
{
    /// <summary>
    /// The widgets of the NpcIntroduce window's prefab.
    /// </summary>
    public class NpcIntroduceBhvr : UIBehavior
    {
    }
}
