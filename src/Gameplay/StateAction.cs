/*
 * Action whose only state is an ExitTriggerEvent.
 */
using GameAI;
using UnityEngine;
namespace Gameplay
{
	public sealed class StateAction : ActionBase
	{
		private ExitTriggerEvent exitTrigger;
		public StateAction(Animation am, Entity2 na) : base(am, na)
		{
		}
	}
}
