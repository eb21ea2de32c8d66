using System;
using Gameplay;
using LocalGame.Data;

public class ItemGenerator
{
	/// <summary>
	/// Generate a weapon by item type id.
	/// </summary>
	public static T GenerateOneWeapon<T>(int itemUniqueId, int star, ItemOwnerType ownerType, UInt32 cid) where T : ItemWeapon
	{
		// Cid, type id and star must be set before LoadStaticData, which runs before
		// LoadDynamicData for the owner type.
		T w = Activator.CreateInstance<T>();
		w.Initialize();
		w.Cid = cid;
		w.ItemTypeId = itemUniqueId;		 
		w.Star = star;
		w.LoadStaticData();
		w.LoadDynamicData(ownerType);
		return w;
	}
	/// <summary>
	/// Generate a weapon by Item instance.
	/// </summary>
	public static T GenerateOneWeapon<T>(EquipItem equipItem, ItemOwnerType ownerType, UInt32 cid) where T : ItemWeapon
	{
		T w = Activator.CreateInstance<T>();
		w.Initialize();
		w.Cid = cid;
		// Ids and star come from the equip item; the item is also kept on the weapon before data
		// loading.
		w.ItemTypeId = (int)equipItem.ItemBase.ItemId;
		w.Star = (int)equipItem.Star;
		w.equipItem = equipItem;
		w.LoadStaticData();
		w.LoadDynamicData(ownerType);
		return w;
	}
}
