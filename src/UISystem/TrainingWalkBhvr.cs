namespace UISystem
{
    /// <summary>
    /// The widgets of the TrainingWalkView window's prefab.
    /// </summary>
    public class TrainingWalkBhvr : UIBehavior
    {
    }
}
