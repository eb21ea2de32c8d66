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
    }
}
