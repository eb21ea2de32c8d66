using Gameplay;
using UnityEngine;
using System.Collections.Generic;

namespace Gameplay
{
	///佣兵更换场景帧处理
	public sealed class MercenaryChoose : BehaviourLocator<MercenaryChoose, MercenaryChooseBhvr>
	{
		/// <summary>
		/// Equipment slot the mercenary change applies to.
		/// </summary>
		public EEquipPos EquipPos;

		/// <summary>Answers the hide and choose buttons.</summary>
		public override void AddBehaviour(UISystem.UIBehavior bhvr)
		{
			base.AddBehaviour(bhvr);
			GetBhvr().RegisterMessage(MercenaryChooseBhvr.GroupKey.OnHide, CloseWindow);
			GetBhvr().RegisterMessage(MercenaryChooseBhvr.GroupKey.OnItemClick, OnItemClick);
		}

		/// <summary>Opens the list of owned mercenaries for a team slot.</summary>
		public void Show(EEquipPos pos)
		{
			EquipPos = pos;
			OpenWindow();
		}

		public override void OpenWindow()
		{
			base.OpenWindow();
			if (GetBhvr() == null)
			{
				return;
			}
			List<IEndlessDataProvider> list = new List<IEndlessDataProvider>();
			foreach (EquipItem item in GameContext<CharacterMacenaryData>.instance.GetMercenaries())
			{
				list.Add(item);
			}
			GetBhvr().ListItem.SetData(list);
		}

		/// <summary>Puts the checked mercenary into the slot (or takes it out, or swaps) and closes.</summary>
		private void OnItemClick()
		{
			foreach (EndlessItem child in GetBhvr().ListItem.GetChidren())
			{
				MercenaryChooseItem item = child as MercenaryChooseItem;
				if (item != null && item.gameObject.activeSelf && item.CheckBox.value)
				{
					item.SendChangeMsg();
					CloseWindow();
					return;
				}
			}
		}
	}
}
