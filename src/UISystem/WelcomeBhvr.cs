namespace UISystem
{
    /// <summary>
    /// The widgets of the WelcomeWindow window's prefab.
    /// </summary>
    public class WelcomeBhvr : UIBehavior
    {
    }
}
