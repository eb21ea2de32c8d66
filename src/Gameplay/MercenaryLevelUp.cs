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

	}
}
