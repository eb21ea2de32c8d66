namespace UISystem
{
    /// <summary>
    /// The widgets of the TrialBindView window's prefab.
    /// </summary>
    public class TrialBindBhvr : UIBehavior
    {
    }
}
