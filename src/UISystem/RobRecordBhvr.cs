namespace UISystem
{
    /// <summary>
    /// The widgets of the RobRecordPanel window's prefab.
    /// </summary>
    public class RobRecordBhvr : UIBehavior
    {
        public UIToggle[] RecordCheckbox;
    }
}
