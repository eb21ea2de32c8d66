using Gameplay;
using UnityEngine;

namespace Gameplay
{
	///佣兵强化界面帧处理
	public sealed class MercenaryStrength : BehaviourLocator<MercenaryStrength, MercenaryStrengthBhvr>
	{
		//技能图标闪光
		private EquipItem skillIconFlash;
		//道具图标闪光
		private EquipItem itemIconFlash;
	}
}
