namespace UISystem
{
    /// <summary>
    /// The widgets of the TrainingHoldView window's prefab.
    /// </summary>
    public class TrainingHoldBhvr : UIBehavior
    {
    }
}
