using UnityEngine;
using System.Collections.Generic;
using CSVData;
using UISystem;

namespace Gameplay
{
	public sealed class EquipCompUpPanel : BehaviourLocator<EquipCompUpPanel, EquipCompUpBhvr>
    {
		private EquipItem EquipBaseData;
		private EquipItem mSelectEquipData;
		private uint mSlotLeastChoose;
		private bool blNotEnough=false;
		/// <summary>
		/// Holds the material data for each hole of the selected equipment.
		/// </summary>
		private List<EquipItem.HoleNeedMaterailData> lstHolesData;
		private int nowIndex;
		public ParticleSystem UpgradeEffect;
		/// <summary>
		/// True only on the first frame after the panel opens.
		/// </summary>
		private bool bIsFirstShow=true;//第一帧，开启面板
		private enum UpGradeType
		{
			OneKeyToUpGrade,    //一键强化
			UpGrade             //强 化
		}

		private UpGradeType mUpGradeType;
		/// <summary>
		/// Defaults to one-key upgrade.
		/// </summary>
		private int mCurToggle = (int)UpGradeType.OneKeyToUpGrade;	//当前选中物品
		/// <summary>
		/// One chip use count for each cell (hole) of the equipment.
		/// </summary>
		private uint[] m_chipUseNumArray = new uint[(int)EEquipHole.E_EquipHole_Limit];
		private uint mCompState;    //装备组件强化状态
		/// <summary>
		/// IsUpgradeRunning is true while an upgrade is in progress, so other code can check it.
		/// </summary>
		public bool IsUpgradeRunning = false;
		private bool bIsPerformed = false;

		/// <summary>Opens the panel on an equipment (null: the main weapon), on its first hole.</summary>
		public void Show(EquipItem item)
		{
			EquipBaseData = item;
			nowIndex = 0;
			bIsFirstShow = true;
			OpenWindow();
		}

		/// <summary>
		/// Answers upgrade, hole tabs, close, one-key upgrade, material tips, the go-to and shop
		/// jumps and the upgrade of a hole named by its number.
		/// </summary>
		public override void AddBehaviour(UIBehavior bhvr)
		{
			base.AddBehaviour(bhvr);
			EquipCompUpBhvr compUp = GetBhvr();
			compUp.RegisterMessage(EquipCompUpBhvr.GroupKey.OnLevelUpClick, () => { mUpGradeType = UpGradeType.UpGrade; UpGrade(nowIndex); });
			compUp.RegisterMessageOneMessage(EquipCompUpBhvr.GroupKey.OnTabClick, index => { nowIndex = index; Refresh(); });
			compUp.RegisterMessage(EquipCompUpBhvr.GroupKey.OnHide, CloseWindow);
			compUp.RegisterMessage(EquipCompUpBhvr.GroupKey.OnAutoLevelUpClick, OnAutoLevelUp);
			compUp.RegisterMessage(EquipCompUpBhvr.GroupKey.OnCompTipsClick, OnCompTips);
			compUp.RegisterMessage(EquipCompUpBhvr.GroupKey.OnJumpClick, () => JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_MainMap, 0));
			compUp.RegisterMessage(EquipCompUpBhvr.GroupKey.OnGotoClick, () => JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_MainMap, 0));
			compUp.RegisterMessage(EquipCompUpBhvr.GroupKey.OnJumpShop, () => JumpWindowUtil.JumpToWindow(EJumpWindow.EJump_Shop, (uint)EJumpShop.EJump_ShopConsumables));
			compUp.RegisterMessageOneMessage(EquipCompUpBhvr.GroupKey.OnClickCompLevelUpClick, index => { nowIndex = index; mUpGradeType = UpGradeType.UpGrade; UpGrade(index); });
		}

		public override void OpenWindow()
		{
			base.OpenWindow();
			Refresh();
		}

		/// <summary>
		/// Shows the equipment again from the character's items: each hole's level, the attributes
		/// of the chosen hole now and one level up, and the material each hole needs with the count
		/// owned (lstHolesData; the count it takes is the server's); blNotEnough when the chosen
		/// hole's material is not owned.
		/// </summary>
		public void Refresh()
		{
			EquipCompUpBhvr compUp = GetBhvr();
			EquipStore store = GameContext<EquipStore>.instance;
			if (compUp == null || store == null || !isActive)
			{
				return;
			}
			EquipBaseData = EquipBaseData == null ? store.GetItemByPos(EEquipPos.EEP_WEAPON)
				: store.GetItem(EquipBaseData.Ulid) ?? store.FindItemByTypeId(EquipBaseData.ItemTypeId) ?? EquipBaseData;
			mSelectEquipData = EquipBaseData;
			if (EquipBaseData == null)
			{
				return;
			}
			lstHolesData = new List<EquipItem.HoleNeedMaterailData>();
			for (int hole = 0; hole < (int)EEquipHole.E_EquipHole_Limit; hole++)
			{
				EquipItem.HoleNeedMaterailData need = new EquipItem.HoleNeedMaterailData();
				ItemBaseData material = ItemBaseCsv.Instance.GetCompUpMaterials((EEquipOrder)EquipBaseData.ItemBase.order, (EEquipHole)hole, (int)EquipBaseData.GetHoleLevel((uint)hole + 1) + 1);
				if (material != null)
				{
					EquipItem owned = store.FindItemByTypeId(material.id);
					need.ItemTypeId = material.id;
					need.Icon = material.Icon;
					need.CurNumber = owned == null ? 0 : owned.Count;
				}
				lstHolesData.Add(need);
			}
			blNotEnough = lstHolesData[nowIndex].CurNumber == 0;
			UITools.FillSprite(compUp.Icon, EquipBaseData.ItemBase.Icon);
			for (int i = 0; i < compUp.Components.Length && i < lstHolesData.Count; i++)
			{
				UITools.FillLabel(compUp.Components[i].Level, EquipBaseData.GetHoleLevel((uint)i + 1));
				UITools.SetActive(compUp.Components[i].CompUpable, lstHolesData[i].CurNumber > 0);
			}
			compUp.AttrBefore.SetData(EquipBaseData, (uint)nowIndex + 1);
			UITools.FillSprite(compUp.JumpObjIcon, lstHolesData[nowIndex].Icon);
			UITools.FillLabel(compUp.JumpObjCount, lstHolesData[nowIndex].CurNumber);
			bIsFirstShow = false;
		}

		/// <summary>
		/// Asks the server to raise a hole (index from 0) a level; a hole whose material is not
		/// owned is refused here.
		/// </summary>
		private void UpGrade(int index)
		{
			nowIndex = index;
			Refresh();
			if (EquipBaseData == null || IsUpgradeRunning)
			{
				return;
			}
			if (blNotEnough)
			{
				BehaviourLocator<NotifyMessageBox, NotifyMessageBoxBhvr>.GetInstance().AddMessageBox(StaticText.LoadString(StaticText.TextType.EQUIP_ENHANCE_LACK_MAT));
				return;
			}
			bIsPerformed = true;
			ChatRequester.RequestEquipCompUp(EquipBaseData, (uint)index + 1);
		}

		/// <summary>One-key upgrade: raises the lowest hole whose material is owned.</summary>
		private void OnAutoLevelUp()
		{
			mUpGradeType = UpGradeType.OneKeyToUpGrade;
			Refresh();
			if (EquipBaseData == null)
			{
				return;
			}
			int best = -1;
			for (int i = 0; i < lstHolesData.Count; i++)
			{
				if (lstHolesData[i].CurNumber > 0
					&& (best < 0 || EquipBaseData.GetHoleLevel((uint)i + 1) < EquipBaseData.GetHoleLevel((uint)best + 1)))
				{
					best = i;
				}
			}
			UpGrade(best < 0 ? nowIndex : best);
		}

		/// <summary>Shows the tip of the chosen hole's material.</summary>
		private void OnCompTips()
		{
			if (lstHolesData != null && lstHolesData[nowIndex].ItemTypeId != 0)
			{
				BehaviourLocator<ItemInfoTipsWindow, ItemInfoTipsBhvr>.GetInstance().ItemInfo(EquipItem.Create(lstHolesData[nowIndex].ItemTypeId));
			}
		}
    }
}
