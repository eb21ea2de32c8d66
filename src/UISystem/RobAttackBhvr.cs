namespace UISystem
{
    /// <summary>
    /// The widgets of the RobAttackPanel window's prefab.
    /// </summary>
    public class RobAttackBhvr : UIBehavior
    {
    }
}
