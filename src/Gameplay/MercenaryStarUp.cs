using Gameplay;
using UnityEngine;
using System.Collections.Generic;

namespace Gameplay
{
	///佣兵升星界面帧处理
	public sealed class MercenaryStarUp : BehaviourLocator<MercenaryStarUp, MercenaryStarUpBhvr>
	{
		/// <summary>
		/// Items that flash on the star-up screen. Starts null until assigned.
		/// </summary>
		private List<EquipItem> flashItems;
		/// <summary>
		/// Index into the selected item list.
		/// </summary>
		private int selectedIndex;
		//色条变图闪光处理
		private EquipItem colorBarFlash;

		/// <summary>The mercenary shown.</summary>
		private EquipItem mercenary;

		/// <summary>Answers the browse, star-up and hide buttons.</summary>
		public override void AddBehaviour(UISystem.UIBehavior bhvr)
		{
			base.AddBehaviour(bhvr);
			MercenaryStarUpBhvr ui = GetBhvr();
			ui.RegisterMessage(MercenaryStarUpBhvr.GroupKey.OnLeftClick, () => Browse(-1));
			ui.RegisterMessage(MercenaryStarUpBhvr.GroupKey.OnRightClick, () => Browse(1));
			ui.RegisterMessage(MercenaryStarUpBhvr.GroupKey.OnStarUpClick, () => { if (mercenary != null) GameContext<CharacterMacenaryData>.instance.StarUp(mercenary); });
			ui.RegisterMessage(MercenaryStarUpBhvr.GroupKey.OnHide, CloseWindow);
		}

		/// <summary>Opens the window on a mercenary.</summary>
		public void Show(EquipItem item)
		{
			mercenary = item;
			List<EquipItem> owned = GameContext<CharacterMacenaryData>.instance.GetMercenaries();
			selectedIndex = Mathf.Max(0, owned.IndexOf(item));
			OpenWindow();
			Refresh(item);
		}

		/// <summary>Shows the previous (-1) or next (1) owned mercenary, round the list.</summary>
		private void Browse(int step)
		{
			List<EquipItem> owned = GameContext<CharacterMacenaryData>.instance.GetMercenaries();
			if (owned.Count == 0)
			{
				return;
			}
			selectedIndex = (selectedIndex + step + owned.Count) % owned.Count;
			mercenary = owned[selectedIndex];
			Refresh(mercenary);
		}

		/// <summary>
		/// Shows a mercenary (the one shown, or the one a star-up made of it): its info, icon and
		/// its pieces against those the next star asks for; a star-up plays the effect.
		/// </summary>
		public void Refresh(EquipItem item)
		{
			MercenaryStarUpBhvr ui = GetBhvr();
			if (ui == null || !isActive || !(item is EquipmentItem))
			{
				return;
			}
			if (mercenary != null && mercenary.ItemTypeId != item.ItemTypeId)
			{
				return;
			}
			bool starUp = mercenary != null && item.Star > mercenary.Star;
			mercenary = item;
			ui.MercenaryUiInfo.SetData(item);
			UISystem.UITools.FillSprite(ui.MercenaryIcon, ((EquipmentItem)item).GetMer().MercenaryIcon);
			uint pieces = GameContext<CharacterMacenaryData>.instance.GetStarUpPieces(item);
			ui.StarUpProgress.value = pieces > 0 ? Mathf.Min(1f, (float)item.equipSoulNum / pieces) : 1f;
			UISystem.UITools.FillLabel(ui.StarUpProgressLabel, item.equipSoulNum + "/" + pieces);
			if (starUp)
			{
				UISystem.UITools.SetActive(ui.StarUpSound, true);
				ui.StarUpEffect.Play();
			}
		}
	}
}
