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
	}
}
