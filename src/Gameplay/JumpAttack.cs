/*
 * Moves an AIJumpSpit pawn along a jump arc to a target AIJumpPoint. JumpRoutine goes straight to
 * Finish when the target is occupied or the computed duration does not exceed a table threshold.
 * Otherwise it sets the occupied flags of the old and new points and the jumping flag from table
 * values, builds a three-key height curve, turns toward the jump, and waits through a wind-up. It
 * then moves the pawn every frame. At the end it faces the behaviour's target if there is one,
 * sets the jumping flag again, and places the owner on the target transform.
 */
using GameAI;
using GameBase;
using System.Collections;
using UnityEngine;
namespace Gameplay
{
	public sealed partial class JumpAttack : ActionBase
	{
		protected Mover04 moveSettings;
		private string jumpAnimation;
		/// <summary>
		/// Stored from the constructor so the routine can reach the behaviour's view rotation and
		/// target.
		/// </summary>
		private Entity2 entity;
		private qq config;
		private float jumpTime;
		public JumpAttack(Animation am, Entity2 na) : base(am, na)
		{
			this.entity = na;
		}
		private IEnumerator JumpRoutine(AIJumpPoint targetPoint)
		{
			Vector3 startPosition = targetPoint.transform.position;
			AnimationCurve heightCurve = new AnimationCurve();
			Vector3 fromPosition = this.owner.GetPawn().Position;
			// Duration is distance divided by a table speed; for example, 12 units at a speed of 6
			// gives 2 seconds.
			float duration = Vector3.Distance(startPosition, fromPosition) / ConstantTable.nif(234646);
			if (duration > ConstantTable.nif(234650) && !targetPoint.IsOcupied)
			{
				AIJumpSpit jumpSpit = this.owner.GetPawn() as AIJumpSpit;
				jumpSpit.IsJumpping = (ConstantTable.ayn(234654) != 0);
				if (jumpSpit.CurrentJumpPoint != null)
				{
					// The old point's occupied flag is updated before the target is claimed and
					// CurrentJumpPoint is replaced.
					jumpSpit.CurrentJumpPoint.IsOcupied = (ConstantTable.ayn(234658) != 0);
				}
				targetPoint.IsOcupied = (ConstantTable.ayn(234662) != 0);
				jumpSpit.CurrentJumpPoint = targetPoint;
				Vector3 jumpDirection = startPosition - fromPosition;
				// The bigger the height change, the smaller the arc added at the middle key.
				// Mathf.Max keeps that factor at or above a table floor.
				float verticalTime = Mathf.Abs(startPosition.y - fromPosition.y) / ConstantTable.nif(234666);
				heightCurve.AddKey(ConstantTable.nif(234670), fromPosition.y);
				// The middle key sits at a table fraction of the duration. Its height is the start
				// height plus the clamped factor times the jump length times a table scale.
				heightCurve.AddKey(duration / ConstantTable.nif(234674), fromPosition.y + Mathf.Max(ConstantTable.nif(234678) - verticalTime, ConstantTable.nif(234682)) * jumpDirection.magnitude * ConstantTable.nif(234686));
				heightCurve.AddKey(duration, startPosition.y);
				this.entity.Behavior.ViewState.Rotation.SetLookRotation(jumpDirection.normalized);
				this.anim.CrossFade(StringTable.ays(126321), ConstantTable.nif(234690), (PlayMode)ConstantTable.ayn(234694));
				yield return new WaitForSeconds(ConstantTable.nif(234698));
				float startTime = TimeSource.GetTime(ConstantTable.ayn(234706) != 0);
				float endTime = startTime + ConstantTable.nif(234710);
				float currentTime = TimeSource.GetTime(ConstantTable.ayn(234714) != 0);
				// currentTime is re-read only at the end of each pass, so one more frame runs
				// after the deadline; the progress cap covers it.
				while (currentTime <= startTime + duration)
				{
					yield return new WaitForEndOfFrame();
					float elapsed = TimeSource.GetTime(ConstantTable.ayn(234722) != 0) - startTime;
					float progress = elapsed / duration;
					// Progress is capped at a table value so the horizontal move stops at that
					// point.
					if (progress > ConstantTable.nif(234726))
					{
						progress = ConstantTable.nif(234730);
					}
					// Horizontal motion is linear in progress. y is then overwritten from the
					// curve, which is keyed in seconds, so it is evaluated at elapsed.
					this.owner.GetPawn().Position = fromPosition + jumpDirection * progress;
					this.owner.GetPawn().Position = new Vector3(this.owner.GetPawn().Position.x, heightCurve.Evaluate(elapsed), this.owner.GetPawn().Position.z);
					// Each time currentTime passes endTime, another animation is queued and
					// endTime moves forward by a table interval.
					if (currentTime > endTime)
					{
						this.anim.CrossFadeQueued(StringTable.ays(126334), ConstantTable.nif(234734), (QueueMode)ConstantTable.ayn(234738));
						endTime = currentTime + ConstantTable.nif(234742);
					}
					currentTime = TimeSource.GetTime(ConstantTable.ayn(234714) != 0);
				}
				this.anim.CrossFade(StringTable.ays(126347), ConstantTable.nif(234746), (PlayMode)ConstantTable.ayn(234750));
				if (this.entity.Behavior.Target != null)
				{
					Vector3 lookDirection = this.entity.Behavior.Target.GetPosition() - this.entity.GetPosition();
					this.entity.Behavior.ViewState.Rotation.SetLookRotation(lookDirection.normalized);
				}
				jumpSpit.IsJumpping = (ConstantTable.ayn(234754) != 0);
				this.owner.PlaceAt(targetPoint.transform);
			}
			// Both branches reach Finish, so a skipped jump still ends the action.
			this.Finish();
		}
	}
}
