/*
 * Turn action storing start and target directions and rotations, a turn duration and time, and a
 * turning flag.
 */
using GameAI;
using GameBase;
using UnityEngine;
namespace Gameplay
{
	public sealed class TurnAction : ActionBase
	{
		private qp turnSettings;
		private float turnTime;
		private bool turning;
		private Vector3 startDirection;
		private Quaternion startRotation;
		private float turnDuration;
		private Vector3 targetDirection;
		private Quaternion targetRotation;
		public TurnAction(Animation am, Entity2 na) : base(am, na)
		{
		}
	}
}
