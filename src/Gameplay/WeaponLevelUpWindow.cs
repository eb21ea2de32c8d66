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
	}
}
