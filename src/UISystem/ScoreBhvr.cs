namespace UISystem
{
    /// <summary>
    /// The widgets of the ScorePanel window's prefab.
    /// </summary>
    public class ScoreBhvr : UIBehavior
    {
    }
}
