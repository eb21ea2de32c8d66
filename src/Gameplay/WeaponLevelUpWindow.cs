using UISystem;

namespace Gameplay
{
	/// <summary>
	/// Level-up window locator holding a source item and a target item.
	/// </summary>
	public sealed class WeaponLevelUpWindow : BehaviourLocator<WeaponLevelUpWindow, WeaponLevelUpBhvr>
	{
		private EquipItem sourceItem;
		private EquipItem targetItem;

		/// <summary>Keeps a copy of the item as it is before a level-up request is sent.</summary>
		public void Prepare(EquipItem item)
		{
			sourceItem = EquipItem.CreateAtLevel(item, item.GetLv());
		}

		/// <summary>
		/// On the level-up reply (the item's ULid and its new level) opens over the enhance windows
		/// when the prepared item went up, showing the item before and after; the item after comes
		/// from the character's items.
		/// </summary>
		public void ShowLevelUp(uint ulid, uint level)
		{
			if (sourceItem == null || sourceItem.Ulid != ulid || level <= sourceItem.GetLv() || GameContext<EquipStore>.instance == null)
			{
				return;
			}
			targetItem = GameContext<EquipStore>.instance.GetItem(ulid);
			if (targetItem != null)
			{
				OpenWindow();
				GetBhvr().SourceItem.SetData(sourceItem);
				GetBhvr().TargetItem.SetData(targetItem);
			}
		}

		public override void AddBehaviour(UIBehavior bhvr)
		{
			base.AddBehaviour(bhvr);
			GetBhvr().RegisterMessage(WeaponLevelUpBhvr.GroupKey.OnHide, CloseWindow);
		}

	}
}
