using Gameplay;
using UnityEngine;

namespace Gameplay
{
	///佣兵编队界面帧处理
	public sealed class Mercenary : BehaviourLocator<Mercenary, UISystem.MercenaryBhvr>
	{
		/// <summary>
		/// Speed at which moveOffset moves toward moveTarget.
		/// </summary>
		private float moveSpeed = 10;

		private EquipItem firstItem;
		private EquipItem secondItem;
		private EquipItem thirdItem;
		protected int Level = 0;
		protected int Exp = 0;
		protected int MaxLevel = 0;
		/// <summary>
		/// Current offset and target offset of the team list.
		/// </summary>
		private float moveOffset = 0;
		private float moveTarget = 0;
	}
}
