/*
 * Drives the owner pawn along a jump arc toward a point as a coroutine, then lands, lets a
 * kingkong boss cast its jump hit and turns to face the current target. The position is written by
 * hand each frame, and CachedNav.enabled is set from ConstantTable values before and after the
 * motion. A jump whose scaled length is too short calls Finish instead of moving. After landing,
 * nextActionTime is set from real time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameAI;
using UnityEngine;

using GameBase;

namespace Gameplay
{
	/// <summary>
	/// キングコング用死に戻りモーション
	/// </summary>
	public sealed partial class KingkongJumpState : ActionBase
	{
		JumpController jumpController;

		float nextActionTime;

		public KingkongJumpState(Animation animation, Entity2 entity) : base(animation, entity)
		{
		}

		/// <summary>
		/// モーションを設定する
		/// </summary>
		 IEnumerator MotionRoutin(Vector3 point){
			Vector3 start = owner.GetPawn().Position;
			AnimationCurve curve = new AnimationCurve();

			owner.CachedNav.enabled = ConstantTable.ayn(233870) != 0;

			// dist is both the flight length and the flight time: the distance is divided by a
			// table value and capped. The loop below ends once the elapsed TimeSource time passes
			// it.
			float dist = Mathf.Min(Vector3.Distance(point, start)/ConstantTable.nif(233874), ConstantTable.nif(233878));
			if(dist>ConstantTable.nif(233882))
			{
				PawnBase myPawn = owner.GetPawn();
				Vector3 direction =point - start;
				float vDistance = Mathf.Abs(point.y-start.y)/ConstantTable.nif(233886);
				// The curve maps elapsed time to height. It starts at start.y at the first key,
				// peaks at dist divided by a table value, and reaches point.y at dist.
				curve.AddKey(ConstantTable.nif(233890), start.y);
				// The peak height grows with the full jump length. A larger vertical gap lowers
				// it, but Max keeps the factor at or above a table floor.
				curve.AddKey(dist/ConstantTable.nif(233894), start.y+Mathf.Max(ConstantTable.nif(233898)-vDistance,ConstantTable.nif(233902))*direction.magnitude*ConstantTable.nif(233906));
				curve.AddKey(dist, point.y);
				owner.Behavior.ViewState.Rotation.SetLookRotation(direction.normalized);
				anim.CrossFade(StringTable.ays(126210), ConstantTable.nif(233910), (PlayMode)ConstantTable.ayn(233914));
				yield return new WaitForSeconds(ConstantTable.nif(233918));
				float startTime = TimeSource.GetTime(ConstantTable.ayn(233926) != 0);
				float rateTime = startTime + ConstantTable.nif(233930);
				while(true){
					float now = TimeSource.GetTime(ConstantTable.ayn(233934) != 0);
					if(now > startTime + dist)
					{
						break;
					}
					yield return new WaitForEndOfFrame();
					float diff = TimeSource.GetTime(ConstantTable.ayn(233942) != 0) - startTime;
					// rat is the fraction of the flight completed. It is capped so the
					// straight-line move cannot run past the cap even on the frame after dist is
					// passed.
					float rat = diff/dist;
					if(rat>ConstantTable.nif(233946))
					{
						rat = ConstantTable.nif(233950);
				 	}
					owner.GetPawn().Position = start + direction*rat;
					// The first write moves the pawn along the straight line. This write keeps
					// that x and z but replaces y with the arc height at the elapsed time.
					owner.GetPawn().Position = new Vector3(owner.GetPawn().Position.x, curve.Evaluate(diff), owner.GetPawn().Position.z);
					// The queued animation is re-queued each time the table interval since the
					// last queue has passed.
					if(now>rateTime)
					{
						anim.CrossFadeQueued(StringTable.ays(126227), ConstantTable.nif(233954), (QueueMode)ConstantTable.ayn(233958));
						rateTime = now + ConstantTable.nif(233962);
					}
				}
				anim.CrossFade(StringTable.ays(126244), ConstantTable.nif(233966), (PlayMode)ConstantTable.ayn(233970));
				// Only an AIBossKingkong pawn casts the jump hit; other pawns skip it.
				if(owner.GetPawn() as AIBossKingkong !=null)
				{
					AIBossKingkong AIboss = owner.GetPawn() as AIBossKingkong;
					AIboss.CastSkillJumpHit();
				}
				if(owner.Behavior.Target!=null){
					Vector3 targetDirection = owner.Behavior.Target.GetPosition() - owner.GetPosition();

					owner.Behavior.ViewState.Rotation.SetLookRotation(targetDirection.normalized);
				}

				nextActionTime = Time.realtimeSinceStartup + ConstantTable.nif(233974);
			}else{
				Finish();
			}
			owner.CachedNav.enabled = ConstantTable.ayn(233978) != 0;
		}
	}
}
