using Gameplay;
using UnityEngine;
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

		/// <summary>
		/// Slot that is selected when the screen opens, unless set otherwise.
		/// </summary>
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
		/// <summary>
		/// Chooses which check box MercCheckLoop toggles: Main picks MainCheckBox, any other value
		/// picks MercenaryCheckBox.
		/// </summary>
		public MercenaryType CurrentType = MercenaryType.Main;
		private EEquipPos selectedEquipPos;
		private EEquipPos lastEquipPos;
		private EquipItem firstItem = new EquipItem();
		private EquipItem secondItem = new EquipItem();
		/// <summary>
		/// Waits one frame so the check boxes exist before "onChange" is sent to them. isSelected
		/// is set only after the message has been sent.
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
			// Set after the message, so code that reads isSelected knows the toggle has already
			// happened.
			isSelected = true;
			yield break;
		}
	}
}
