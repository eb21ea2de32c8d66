/*
 * Sleep action whose constructor sets both animation names to empty strings and reads sleepTime
 * from the table.
 */
using GameAI;
using UnityEngine;
namespace Gameplay
{
	public sealed class SleepAction : ActionBase
	{
		private EntityBehaviour behaviour;
		private string sleepAnimation;
		private string wakeAnimation;
		private float sleepTime;
		public SleepAction(Animation am, Entity2 na) : base(am, na)
		{
			this.sleepAnimation = string.Empty;
			this.wakeAnimation = string.Empty;
			this.sleepTime = ConstantTable.nif(49678);
		}
	}
}
