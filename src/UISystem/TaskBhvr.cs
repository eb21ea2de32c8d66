namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskView window's prefab.
    /// </summary>
    public class TaskBhvr : UIBehavior
    {
        /// <summary>
        /// The window's buttons: close, the list tabs (the int is a TaskView.CheckType) and a
        /// row's hand-in (the int is the row).
        /// </summary>
        public enum GroupKey
        {
            OnHideBtn,
            OnTabClick,
            OnSubmitTask
        }

        /// <summary>The rows of the chosen list.</summary>
        public EndlessList TaskList;
    }
}
