using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Loads the models the item windows show. An item's weapon model is the prefab its weapon row
    /// names (the item row's LWeaponID in the weapon table), loaded as the character image loads
    /// its weapons.
    /// </summary>
    public class ResourceManager
    {
        /// <summary>
        /// Loads the weapon model of an item and hands a new copy of it to onFinish.
        /// </summary>
        public void GetJunQiModel(EquipItem item, ModelEvents.OnModelDownLoadFinish onFinish)
        {
            CSVTable weaponTable = CSVTableBundle.Load(CSVString.table_item_weapon);
            string url = weaponTable[item.ItemBase.LWeaponID]["prefabPath"];
            ResKit.ObjCache.StartDownload(new string[] { url }, () =>
            {
                GameObject prefab = ResKit.ObjCache.GetObj(url) as GameObject;
                onFinish(prefab != null ? Object.Instantiate(prefab) : null);
            }, null, ResKit.ObjCache.CacheType.Normal, ResKit.ABContainer.GetABPathType(ResKit.ResGroup.Weapon), false);
        }
    }
}
