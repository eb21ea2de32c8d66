/*
 * Shows the mercenary team, one slot per team position. Opening the window refreshes every slot
 * from the mercenary data. A click on a slot opens the mercenary info window on that slot. Refresh
 * reads the mercenary at each team position and fills its icon, its first-skill icon and its blood
 * bar; an empty slot gets blank sprites and an empty bar.
 */
using Gameplay;
using UnityEngine;

namespace Gameplay
{
	///佣兵编队界面帧处理
	public sealed class Mercenary : BehaviourLocator<Mercenary, UISystem.MercenaryBhvr>
	{
		private float moveSpeed = 10;

		private EquipItem firstItem;
		private EquipItem secondItem;
		private EquipItem thirdItem;
		protected int Level = 0;
		protected int Exp = 0;
		protected int MaxLevel = 0;
		private float moveOffset = 0;
		private float moveTarget = 0;

		/// <summary>A click on a team slot opens the info window on that slot's mercenary.</summary>
		public override void AddBehaviour(UISystem.UIBehavior bhvr)
		{
			base.AddBehaviour(bhvr);
			// The prefab sends an int, which is cast to MercenaryTypeForPos, so 0, 1 and 2 pick
			// the first, second and third slot.
			GetBhvr().RegisterMessageOneMessage(UISystem.MercenaryBhvr.GroupKey.OnMercenaryPosClick, pos => BehaviourLocator<MercenaryInfo2, MercenaryInfoBhvr>.GetInstance().Show((MercenaryInfo2.MercenaryTypeForPos)pos));
		}

		public override void OpenWindow()
		{
			base.OpenWindow();
			Refresh();
		}

		/// <summary>
		/// Shows the team: each slot's mercenary icon, first skill and full blood, an empty slot
		/// without them.
		/// </summary>
		public void Refresh()
		{
			UISystem.MercenaryBhvr ui = GetBhvr();
			if (ui == null || !isActive)
			{
				return;
			}
			CharacterMacenaryData data = GameContext<CharacterMacenaryData>.instance;
			EquipItem[] team = new EquipItem[CharacterMacenaryData.TeamPositions.Length];
			for (int i = 0; i < team.Length; i++)
			{
				team[i] = data.GetMercenaryByPos(CharacterMacenaryData.TeamPositions[i]);
				EquipmentItem mer = team[i] as EquipmentItem;
				// Each widget array is checked on its own, so a prefab with fewer widgets than
				// team positions leaves the extra slots unshown instead of failing.
				if (i < ui.MercenaryIcon.Length)
				{
					UISystem.UITools.FillSprite(ui.MercenaryIcon[i], mer != null ? mer.GetMer().MercenaryIcon : string.Empty);
				}
				if (i < ui.SkillIcon.Length)
				{
					UISystem.UITools.FillSprite(ui.SkillIcon[i], mer != null ? mer.GetFirstSkill().skillIcon : string.Empty);
				}
				if (i < ui.MercenaryBloods.Length)
				{
					// The bar is full for a filled slot and empty for an empty one; no blood value
					// is read from the mercenary.
					ui.MercenaryBloods[i].value = mer != null ? 1f : 0f;
				}
			}
			firstItem = team[0];
			secondItem = team[1];
			thirdItem = team[2];
		}
	}
}
