using UnityEngine;
namespace Gameplay
{
    /// <summary>
    /// 装备展示界面
    /// 背景图 UI_New_weapon_bj
    /// </summary>
    public sealed class NewWeapon : BehaviourLocator<NewWeapon, NewWeaponBhvr>
    {
        public delegate void EquipShowCallBack();
        /// <summary>
        /// Invoked once the equipment display finishes.
        /// </summary>
        private EquipShowCallBack equipShowCallBack;
        private EquipItem showItem;
    }
}
