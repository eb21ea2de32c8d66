using Gameplay;
using UnityEngine;

namespace Gameplay
{
	///佣兵升级界面帧处理
	public sealed class MercenaryLevelUp : BehaviourLocator<MercenaryLevelUp, MercenaryLevelUpBhvr>
	{
		//等级进度缓动动画处理
		private EquipItem levelItem;
		private EquipItem expItem;
		private EquipItem costItem;
		/// <summary>
		/// Four entries each, all zero until filled in. Indexes 0 to 3 only.
		/// </summary>
		public float[] LevelUpExpTable = new float[4] { 0, 0, 0, 0 };
		public float[] LevelUpCostTable = new float[4] { 0, 0, 0, 0 };

		/// <summary>Answers the hide button.</summary>
		public override void AddBehaviour(UISystem.UIBehavior bhvr)
		{
			base.AddBehaviour(bhvr);
			GetBhvr().RegisterMessage(MercenaryLevelUpBhvr.GroupKey.hide, CloseWindow);
		}

		/// <summary>
		/// Shows a mercenary's level-up: its attributes (those of its armour) at the old level
		/// beside those at the new one.
		/// </summary>
		public void ShowLevelUp(EquipItem mercenary, uint oldLevel)
		{
			OpenWindow();
			MercenaryLevelUpBhvr ui = GetBhvr();
			EquipmentItem mer = mercenary as EquipmentItem;
			if (ui == null || mer == null)
			{
				return;
			}
			UISystem.UITools.FillSprite(ui.Icon, mer.GetMer().MercenaryIcon);
			EquipItem armor = mer.GetArmorEquip();
			float[] oldValues = Attributes(EquipItem.CreateAtLevel(armor, oldLevel));
			float[] newValues = Attributes(EquipItem.CreateAtLevel(armor, mercenary.GetLv()));
			for (int i = 0; i < ui.OldPropetryCount.Length && i < oldValues.Length; i++)
			{
				UISystem.UITools.FillLabel(ui.OldPropetryCount[i], oldValues[i]);
			}
			for (int i = 0; i < ui.NewPropetryCount.Length && i < newValues.Length; i++)
			{
				UISystem.UITools.FillLabel(ui.NewPropetryCount[i], newValues[i]);
			}
		}

		/// <summary>The attributes in the order the mercenary attribute panel shows them.</summary>
		private static float[] Attributes(EquipItem armor)
		{
			return new float[] { armor.Hp(), armor.Armor(), armor.ImpactResistance(), armor.ComplexityResistance(), armor.Mobility(), armor.AttackValue(), armor.CoolDownTime(), armor.Power() };
		}
	}
}
