/*
 * Holds one array of change buttons.
 */
namespace UISystem
{
    public class BloodChangeBhvr : UIBehavior
    {
        /// <summary>
        /// Seven is only the default length, and Unity replaces it with the array saved in the
        /// inspector.
        /// </summary>
        public UIButton[] ChangeBtn = new UIButton[7];
    }
}
