namespace UISystem
{
    /// <summary>
    /// The widgets of the TaskOverFailView window's prefab.
    /// </summary>
    public class TaskOverFailBhvr : UIBehavior
    {
        public enum GroupKey
        {
            OnConfirm,
            GotoWeapon,
            GotoMercenary
        }

        /// <summary>The GotoMercenary button, shown for GotoType.GogoWeaponAndMercenary.</summary>
        public UnityEngine.GameObject MercenaryBtn;
    }
}
