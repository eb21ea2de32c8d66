namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskGoalTextView window's prefab.
    /// </summary>
    public class TaskGoalTextBhvr : UIBehavior
    {
        public UILabel GoalText;
    }
}
