using Gameplay;
using UnityEngine;

namespace Gameplay
{
	///佣兵更换场景帧处理
	public sealed class MercenaryChoose : BehaviourLocator<MercenaryChoose, MercenaryChooseBhvr>
	{
		/// <summary>
		/// Equipment slot the mercenary change applies to.
		/// </summary>
		public EEquipPos EquipPos;
	}
}
