/*
 * Hit-reaction action with a reacting flag and two animation names read from the string table.
 */
using GameAI;
using UnityEngine;
namespace Gameplay
{
	public sealed class HitReactAction : ActionBase
	{
		private bool reacting;
		private string hitAnimation = StringTable.ays(28699);
		private string recoverAnimation = StringTable.ays(29528);
		public HitReactAction(Animation am, Entity2 na) : base(am, na)
		{
		}
	}
}
