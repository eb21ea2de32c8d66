using Gameplay;
using UnityEngine;
using System.Collections.Generic;

namespace Gameplay
{
	///佣兵强化界面帧处理
	public sealed class MercenaryStrength : BehaviourLocator<MercenaryStrength, MercenaryStrengthBhvr>
	{
		//技能图标闪光
		private EquipItem skillIconFlash;
		//道具图标闪光
		private EquipItem itemIconFlash;

		/// <summary>
		/// The mercenary shown; the first of the team (or owned) when none was chosen.
		/// </summary>
		private EquipItem mercenary;

		/// <summary>Answers the level-up, star-up, component and hide buttons.</summary>
		public override void AddBehaviour(UISystem.UIBehavior bhvr)
		{
			base.AddBehaviour(bhvr);
			MercenaryStrengthBhvr ui = GetBhvr();
			ui.RegisterMessage(MercenaryStrengthBhvr.GroupKey.OnLevelUpClick, () => { if (mercenary != null) GameContext<CharacterMacenaryData>.instance.LevelUp(mercenary); });
			ui.RegisterMessage(MercenaryStrengthBhvr.GroupKey.OnStarUpClick, () => { if (mercenary != null) BehaviourLocator<MercenaryStarUp, MercenaryStarUpBhvr>.GetInstance().Show(mercenary); });
			ui.RegisterMessage(MercenaryStrengthBhvr.GroupKey.OnCompUpClick, OnCompUpClick);
			ui.RegisterMessage(MercenaryStrengthBhvr.GroupKey.OnHide, CloseWindow);
		}

		/// <summary>Opens the window on a mercenary.</summary>
		public void Show(EquipItem item)
		{
			mercenary = item;
			OpenWindow();
		}

		public override void OpenWindow()
		{
			base.OpenWindow();
			if (mercenary == null)
			{
				mercenary = DefaultMercenary();
			}
			Refresh(mercenary);
		}

		/// <summary>The first mercenary of the team, else the first owned, else null.</summary>
		public static EquipItem DefaultMercenary()
		{
			CharacterMacenaryData data = GameContext<CharacterMacenaryData>.instance;
			foreach (EEquipPos pos in CharacterMacenaryData.TeamPositions)
			{
				if (data.GetMercenaryByPos(pos) != null)
				{
					return data.GetMercenaryByPos(pos);
				}
			}
			List<EquipItem> owned = data.GetMercenaries();
			return owned.Count > 0 ? owned[0] : null;
		}

		/// <summary>
		/// Upgrades the lowest component of the mercenary (the rows show which can rise).
		/// </summary>
		private void OnCompUpClick()
		{
			if (mercenary == null)
			{
				return;
			}
			uint hole = 1;
			for (uint i = 2; i <= GetBhvr().EquipComponents.Length; i++)
			{
				if (mercenary.GetComponentLevel(i) < mercenary.GetComponentLevel(hole))
				{
					hole = i;
				}
			}
			GameContext<CharacterMacenaryData>.instance.CompUp(mercenary, hole);
		}

		/// <summary>
		/// Shows a mercenary (the one shown, when it is the same or replaces it after a star-up):
		/// name, skills, attributes, experience, pieces, components and the tips.
		/// </summary>
		public void Refresh(EquipItem item)
		{
			MercenaryStrengthBhvr ui = GetBhvr();
			if (ui == null || !isActive || item == null || !(item is EquipmentItem))
			{
				return;
			}
			if (mercenary != null && mercenary != item && mercenary.ItemTypeId != item.ItemTypeId)
			{
				return;
			}
			mercenary = item;
			EquipmentItem mer = (EquipmentItem)item;
			CharacterMacenaryData data = GameContext<CharacterMacenaryData>.instance;
			ui.mercenarySkill.ShowSkill(item);
			ui.mercenaryAttribute.SatData(mer.GetArmorEquip());
			UISystem.UITools.FillSprite(ui.mercenaryImage, mer.GetMer().MercenaryIcon);
			UISystem.UITools.FillSprite(ui.skillIconUp, mer.GetFirstSkill().skillIcon);
			UISystem.UITools.FillSprite(ui.skillIconDown, mer.GetSecondSkill().skillIcon);
			UISystem.UITools.FillLabel(ui.MercenaryInfo, mer.GetMer().MercenaryDesc);
			UISystem.UITools.FillLabel(ui.ExePieces, item.GetPercentExpLabel());
			ui.ExeProgressBar.value = item.ExpProportion;
			uint pieces = data.GetStarUpPieces(item);
			ui.StarPieces.value = pieces > 0 ? Mathf.Min(1f, (float)item.equipSoulNum / pieces) : 1f;
			UISystem.UITools.FillLabel(ui.StarProgres, item.equipSoulNum + "/" + pieces);
			UISystem.UITools.FillLabel(ui.Attack, (uint)mer.GetArmorEquip().AttackValue());
			UISystem.UITools.FillLabel(ui.Defense, (uint)mer.GetArmorEquip().Armor());
			ui.MercenaryColor.color = item.TransferWordGetColor();
			for (int i = 0; i < ui.EquipComponents.Length; i++)
			{
				MercenaryContainerItem comp = ui.EquipComponents[i];
				uint level = item.GetComponentLevel((uint)i + 1);
				UISystem.UITools.FillLabel(comp.Level, level);
				UISystem.UITools.SetActive(comp.IsLvlUpable, level < item.GetLv());
			}
			UISystem.UITools.SetActive(ui.LevelUpTip, data.GetExpCard() != null && item.GetLv() < data.GetLevelLimit(item));
			UISystem.UITools.SetActive(ui.StarUpTip, pieces > 0 && item.equipSoulNum >= pieces);
		}
	}
}
