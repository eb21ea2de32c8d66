namespace UISystem
{
    /// <summary>
    /// The widgets of the SwitchAutoManualPanel window's prefab.
    /// </summary>
    public class SwitchAutoManualBhvr : UIBehavior
    {
    }
}
