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

        /// <summary>
        /// Shows the item of that table id on every layout of the window; callBack runs when the
        /// window is closed.
        /// </summary>
        public void ShowEquip(uint itemTypeId, EquipShowCallBack callBack)
        {
            showItem = EquipItem.Create(itemTypeId);
            equipShowCallBack = callBack;
            OpenWindow();
            foreach (NewWeaponBhvr.NewItemDetail detail in GetBhvr().newItemDetail)
            {
                UISystem.UITools.FillSprite(detail.WeapoinIcon, showItem.ItemBase.Icon);
                UISystem.UITools.FillSprite(detail.Grade, showItem.ItemBase.GetGradeSprite());
                UISystem.UITools.FillLabel(detail.Name, showItem.ItemBase.Name());
                for (int i = 0; i < detail.Stars.Length; i++)
                {
                    UISystem.UITools.SetActive(detail.Stars[i], i < showItem.Star);
                }
            }
        }

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(NewWeaponBhvr.GroupKey.Hide, OnHide);
        }

        /// <summary>Closes the window and runs the callback given with the item, once.</summary>
        private void OnHide()
        {
            CloseWindow();
            EquipShowCallBack callBack = equipShowCallBack;
            equipShowCallBack = null;
            if (callBack != null)
            {
                callBack();
            }
        }
    }
}
