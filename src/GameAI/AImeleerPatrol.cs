/*
 * Sets up a melee pawn that wanders on its own while idle. One second after animation setup, and
 * then every two seconds until it dies, it checks whether the nav agent is nearly stopped. If so,
 * it picks a random heading, looks for a reachable point about five units ahead and hands that
 * point to the behaviour as a wander target.
 */
using Gameplay;
using UnityEngine;  
  
namespace GameAI {  
public class AImeleerPatrol : AImeleer  
{
	protected override void InitializeAnimation(Animation anim)  
	{  
		base.InitializeAnimation(anim);  
		playerEntity.Behavior.efl = 5;  
		this.playerEntity.Behavior.efp = true;  
		StartCoroutine(this.Patrol());  
	}  

	private System.Collections.IEnumerator Patrol()
	{  
		yield return new WaitForSeconds(1f);  
		while (!this.Dead)  
		{  
			// The integer overload of Random.Range excludes the upper bound, so this wait is
			// always 2 seconds.
			yield return new WaitForSeconds(UnityEngine.Random.Range(2, 3));  
			if (this.NavAgent != null && this.NavAgent.desiredVelocity.sqrMagnitude <= 0.1f)  
			{  
				// Whole degrees from -50 to 49.
				float angle = UnityEngine.Random.Range(-50, 50);  
				Vector3 forward = this.Transform.forward;  
				int num = 0;  
				while (num < 10)  
				{  
					// num reaches 10 on the first pass, so this body runs once.
					num += 10;  
					this.Transform.Rotate(this.Transform.up, angle);  
					Vector3 a = this.Position + this.Transform.forward * 5f;  
					NavMeshPath navMeshPath = new NavMeshPath();  
					NavMeshHit navMeshHit;  
					// The probe point must lie within 10 units of the walkable navmesh, and a path
					// to it must exist; otherwise no wander point is set.
					if (NavMesh.SamplePosition(a, out navMeshHit, 10f, this.NavAgent.walkableMask) && NavMesh.CalculatePath(this.Position, navMeshHit.position, this.NavAgent.walkableMask, navMeshPath))  
					{  
						a = navMeshHit.position;  
						a.y = this.Position.y;  
						this.playerEntity.Behavior.WanderPoint = a;  
						this.playerEntity.Status.SetBool(StatId.Stat27, true);  
						break;  
					}  
				}  
				// The turn was only used to aim the probe, so the original facing is restored.
				this.Transform.forward = forward;  
			}  
		}  
	}  
}  
}  
