/*
 * Runs the mercenary info window, which has two tabs: the player's own weapon tab and the
 * mercenary tab for one team slot. CurrentType picks the tab and mercenaryPos picks the slot.
 * Every button that changes either one calls Refresh, which redraws the labels, toggles the
 * widgets and fills the weapon boxes from the items equipped at the chosen positions. Show opens
 * the mercenary tab on a given slot. OpenWindow clears isSelected, so the first Refresh starts
 * MercCheckLoop, which syncs the tab checkbox. The other buttons hand off to their own windows.
 */
using Gameplay;
using UnityEngine;
using UISystem;
using System.Collections;

namespace Gameplay
{
	///佣兵信息场景帧处理
	public sealed class MercenaryInfo2 : BehaviourLocator<MercenaryInfo2, MercenaryInfoBhvr>
	{
		//佣兵类型枚举
		public enum MercenaryType
		{
			//主人公
			Main = 0,
			//佣兵
			Mercenary
		}
		//佣兵类型枚举
		public enum MercenaryTypeForPos
		{
			//第一个
			Mercenary1 = 0,
			//第二个
			Mercenary2,
			//第三个
			Mercenary3
		}

		public EEquipPos DefaultEquipPos = EEquipPos.Type_Weapon;
		private MercenaryTypeForPos mercenaryPos = MercenaryTypeForPos.Mercenary1;
		//香气法阵闪光
		private EquipItem aromaFlash;
		//香气法阵闪光持续时间
		private EquipItem aromaFlashDuration;
		//技能图标闪光
		private EquipItem skillIconFlash;
		//道具图标闪光
		private int itemIconFlash;
		//衣服滑动条闪光
		private EquipItem clothesSliderFlash;
		//头发滑动条闪光
		private EquipItem hairSliderFlash;
		//选中状态中
		private bool isSelected = false;
		public MercenaryType CurrentType = MercenaryType.Main;
		private EEquipPos selectedEquipPos;
		private EEquipPos lastEquipPos;
		private EquipItem firstItem = new EquipItem();
		private EquipItem secondItem = new EquipItem();
		/// <summary>
		/// Waits until the end of the frame, then sends onChange to the checkbox of the current tab
		/// so the tab widgets match CurrentType. Setting isSelected then stops later Refresh calls
		/// from starting the loop again.
		/// </summary>
		private IEnumerator MercCheckLoop()
		{
			yield return new WaitForEndOfFrame();
			if (CurrentType == MercenaryType.Main)
			{
				UISystem.UITools.SendMessage(GetBhvr().MainCheckBox.gameObject, "onChange");
			}
			else
			{
				UISystem.UITools.SendMessage(GetBhvr().MercenaryCheckBox.gameObject, "onChange");
			}
			isSelected = true;
			yield break;
		}

		/// <summary>Answers the tab, change, enhance, exchange, VIP, group, image and hide buttons.</summary>
		public override void AddBehaviour(UISystem.UIBehavior bhvr)
		{
			base.AddBehaviour(bhvr);
			MercenaryInfoBhvr ui = GetBhvr();
			ui.RegisterMessage(MercenaryInfoBhvr.GroupKey.OnMercenaryViewChange, () => { CurrentType = MercenaryType.Mercenary; Refresh(); });
			ui.RegisterMessage(MercenaryInfoBhvr.GroupKey.OnWeaponViewChange, () => { CurrentType = MercenaryType.Main; Refresh(); });
			ui.RegisterMessage(MercenaryInfoBhvr.GroupKey.OnChangeMercenaryClick, () => BehaviourLocator<MercenaryChoose, MercenaryChooseBhvr>.GetInstance().Show(CharacterMacenaryData.TeamPositions[(int)mercenaryPos]));
			ui.RegisterMessage(MercenaryInfoBhvr.GroupKey.OnEnhanceMercenaryClick, OnEnhanceMercenaryClick);
			ui.RegisterMessage(MercenaryInfoBhvr.GroupKey.OnChangeWeaponClick, () => BehaviourLocator<EquipChangeWindow, EquipChangeBhvr>.GetInstance().OpenWindow());
			ui.RegisterMessage(MercenaryInfoBhvr.GroupKey.OnExchangeWeaponClick, OnExchangeWeaponClick);
			ui.RegisterMessage(MercenaryInfoBhvr.GroupKey.OnEnhanceWeaponClick, () => BehaviourLocator<EquipEnhanceWindow, EquipEnhanceBhvr>.GetInstance().BeginEnhanceWithEquip(GameContext.GetInstance().GetOnEquipItemByPos(EEquipPos.EEP_WEAPON)));
			ui.RegisterMessage(MercenaryInfoBhvr.GroupKey.OnHintVip, () => BehaviourLocator<VipFeatView, VipFeatBhvr>.GetInstance().OpenWindow());
			// Steps to the next slot and wraps: with three team positions, slot 2 (the third) goes
			// back to 0.
			ui.RegisterMessage(MercenaryInfoBhvr.GroupKey.OnChangeEquipGroup, () => { mercenaryPos = (MercenaryTypeForPos)(((int)mercenaryPos + 1) % CharacterMacenaryData.TeamPositions.Length); Refresh(); });
			ui.RegisterMessage(MercenaryInfoBhvr.GroupKey.ChangeImageShow, () => BehaviourLocator<ImageChangeWindow, ImageChangeBhvr>.GetInstance().OpenWindow());
			ui.RegisterMessage(MercenaryInfoBhvr.GroupKey.OnHide, CloseWindow);
		}

		/// <summary>Opens the window on a team slot's mercenary.</summary>
		public void Show(MercenaryTypeForPos pos)
		{
			mercenaryPos = pos;
			CurrentType = MercenaryType.Mercenary;
			OpenWindow();
		}

		public override void OpenWindow()
		{
			base.OpenWindow();
			// Cleared on every open, so the next Refresh starts MercCheckLoop again.
			isSelected = false;
			Refresh();
		}

		/// <summary>The mercenary of the chosen team slot, or null.</summary>
		private EquipItem SlotMercenary()
		{
			// mercenaryPos is used as an index into TeamPositions, so slot 0 reads the first team
			// position.
			return GameContext<CharacterMacenaryData>.instance.GetMercenaryByPos(CharacterMacenaryData.TeamPositions[(int)mercenaryPos]);
		}

		/// <summary>Opens the strengthen window on the slot's mercenary.</summary>
		private void OnEnhanceMercenaryClick()
		{
			EquipItem mercenary = SlotMercenary();
			if (mercenary != null)
			{
				BehaviourLocator<MercenaryStrength, MercenaryStrengthBhvr>.GetInstance().Show(mercenary);
			}
		}

		/// <summary>Swaps the main and the deputy weapon.</summary>
		private void OnExchangeWeaponClick()
		{
			CharacterDataHub hub = GameContext.GetInstance();
			EquipItem main = hub.GetOnEquipItemByPos(EEquipPos.EEP_WEAPON);
			EquipItem deputy = hub.GetOnEquipItemByPos(EEquipPos.EEP_DEPUTY_WEAPON);
			// Both weapons are needed; if either one is missing, no request is sent.
			if (main == null || deputy == null)
			{
				return;
			}
			// The swap is two wear requests: the main weapon's bag item goes to the deputy
			// position, and the deputy's bag item goes to the main position.
			ChatRequester.WearEquip(main.BagPos, EEquipPos.EEP_DEPUTY_WEAPON);
			ChatRequester.WearEquip(deputy.BagPos, EEquipPos.EEP_WEAPON);
		}

		/// <summary>
		/// Shows the open window: on the weapon tab the player's name, level, attack, defence and
		/// weapons; on the mercenary tab the slot's mercenary, its weapon and armour and its level.
		/// </summary>
		public void Refresh()
		{
			MercenaryInfoBhvr ui = GetBhvr();
			CharacterDataHub hub = GameContext.GetInstance();
			if (ui == null || hub == null || !isActive)
			{
				return;
			}
			// The coroutine runs on the Bhvr, so it can only start while the Bhvr's object is
			// active in the hierarchy. If it cannot start, isSelected stays false and a later
			// Refresh tries again.
			if (!isSelected && ui.gameObject.activeInHierarchy)
			{
				ui.StartCoroutine(MercCheckLoop());
			}
			EquipItem mercenary = SlotMercenary();
			bool main = CurrentType == MercenaryType.Main;
			UISystem.UITools.SetActive(ui.MercenarySkill, !main);
			// The fake icon stands in for an empty mercenary slot. The tip also shows when the
			// player owns at least one mercenary that could fill the slot.
			UISystem.UITools.SetActive(ui.FakeIcon, !main && mercenary == null);
			UISystem.UITools.SetActive(ui.Tip, !main && mercenary == null && GameContext<CharacterMacenaryData>.instance.GetMercenaries().Count > 0);
			EEquipPos[] shown;
			if (main)
			{
				UISystem.UITools.FillLabel(ui.HeroName, hub.CharacterName ?? string.Empty);
				UISystem.UITools.FillLabel(ui.HeroLevel, hub.GetLevel());
				UISystem.UITools.FillLabel(ui.Attack, hub.GetAttack());
				UISystem.UITools.FillLabel(ui.Defense, hub.GetDefense());
				shown = new EEquipPos[] { EEquipPos.EEP_WEAPON, EEquipPos.EEP_DEPUTY_WEAPON };
			}
			else
			{
				ui.MercenaryInfo.SetData(mercenary);
				if (mercenary != null)
				{
					// The mercenary's attack and defence come from its armour equipment, not from
					// the mercenary item itself.
					EquipItem armor = ((EquipmentItem)mercenary).GetArmorEquip();
					UISystem.UITools.FillLabel(ui.HeroName, ((EquipmentItem)mercenary).GetMer().Name);
					UISystem.UITools.FillLabel(ui.HeroLevel, mercenary.GetLv());
					UISystem.UITools.FillLabel(ui.Attack, (uint)armor.AttackValue());
					UISystem.UITools.FillLabel(ui.Defense, (uint)armor.Armor());
				}
				// Each slot spans three equip positions. For example, slot 1 gives an offset of 3,
				// so the boxes show Pet01WMain + 3 and Pet01Armor + 3.
				int slot = (int)mercenaryPos * 3;
				shown = new EEquipPos[] { EEquipPos.E_EquipPos_Pet01WMain + slot, EEquipPos.E_EquipPos_Pet01Armor + slot };
			}
			// Boxes past the shown positions are set to null; on the main tab, with two positions,
			// any third box is cleared.
			for (int i = 0; i < ui.WeaponInfoBox.Length; i++)
			{
				ui.WeaponInfoBox[i].SetData(i < shown.Length ? hub.GetOnEquipItemByPos(shown[i]) : null);
			}
		}
	}
}
