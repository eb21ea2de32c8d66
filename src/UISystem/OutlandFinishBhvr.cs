namespace UISystem
{
    /// <summary>
    /// The widgets of the OutlandFinishUi window's prefab.
    /// </summary>
    public class OutlandFinishBhvr : UIBehavior
    {
    }
}
