/*
 * Moves a grenade by hand in timed steps instead of through a controller component. Every
 * updateInterval it casts a ray along the velocity for the length of that step. It then either
 * stops at an accepted hit or moves to the step's end, and adds gravity either way. Subclasses
 * decide what counts as a hit through CanHitTarget and react to each step through OnUpdated.
 */
using UnityEngine;
using GameWeapon;
using GameBase;

namespace LocalGame.Weapon.Projectile
{
	/// <summary>
	/// Raycast every certain frames/seconds to check collision.
	/// </summary>
	public class GrenadeRaycast : Grenade
	{
		public GrenadeRaycast()
		{
		}

		public override void Initialize()
		{
			base.Initialize();
			// The controller is removed so that only Update moves the grenade.
			if ( null != controller )
			{
				UnityEngine.Object.Destroy( controller );
				controller = null;
			}
		}

		/// <summary>
		/// Nothing is done here; velocity takes effect only through Update's steps.
		/// </summary>
		protected override void OnSetVelocity()
		{
		}

		/// <summary>
		/// Projectile collide with a raycast hit result. Take action when return true.
		/// </summary>
		protected virtual bool CanHitTarget( RaycastHit hit, float dist, float interpo )
		{
			// The default accepts every hit, so any ray hit ends the step without moving.
			return true;
		}

		/// <summary>
		/// Runs after each raycast step with the step's time; by default it turns the grenade as
		/// ThrowableObject spins it.
		/// </summary>
		protected virtual void OnUpdated( float stepTime )
		{
			CustomTransformProcess( stepTime );
		}

		public void Update()
		{
			// A zero lastUpdateTime is treated as unset and started at the current time.
			if ( lastUpdateTime < 0.000001f )
				lastUpdateTime = Time.time;

			/// Raycast!
			if ( Time.time >= lastUpdateTime + updateInterval )
			{
				if ( velocity.magnitude > 0 )
				{
					// Example: velocity (0,0,10) and 0.1 s since the last step put pos2 one unit
					// ahead, with a ray length of 1.
					float interpo = Time.time - lastUpdateTime;

					lastUpdateTime = Time.time;

					Vector3 pos1 = transform.position;
					Vector3 pos2 = transform.position + velocity * interpo;
					float dist = Vector3.Distance( pos2, pos1 );
					int mask;
					// Grenades from the local player's pawn, a vehicle or the player's teammates
					// test only AI layers, so they pass through the scene and players; the others
					// also hit scene and player layers.
					if ( owner is Pawn || owner is GameVehicle.VehicleBase || ( owner is PawnBase && ( owner as PawnBase ).IsTeammate( PlayerController.TheController.MyPawn ) ) )
						mask = ( 1 << LayerManager.Layer_AIChar ) | ( 1 << LayerManager.Layer_AICharAttach ) | ( 1 << LayerManager.Layer_AICharMaskID ) | ( 1 << LayerManager.Layer_AICharVehicle );
					else
						mask = ( 1 << LayerManager.Layer_Scene ) | ( 1 << LayerManager.Layer_RayScene )
							| ( 1 << LayerManager.Layer_PlayerChar ) | ( 1 << LayerManager.Layer_PlayerCharAttach )
							| ( 1 << LayerManager.Layer_PlayerCharMaskID ) | ( 1 << LayerManager.Layer_PlayerCharVehicle )
							| ( 1 << LayerManager.Layer_AIChar ) | ( 1 << LayerManager.Layer_AICharAttach )
							| ( 1 << LayerManager.Layer_AICharMaskID ) | ( 1 << LayerManager.Layer_AICharVehicle );

					RaycastHit hit;
					if ( Physics.Raycast( pos1, velocity, out hit, dist, mask ) )
					{
						if ( hit.collider.gameObject != gameObject )
						{
							if ( CanHitTarget( hit, dist, interpo ) )
							{
								// On an accepted hit the position stays put. Gravity is skipped if
								// CanHitTarget zeroed the velocity, so a stopped grenade stays
								// stopped.
								if ( velocity != Vector3.zero )
									velocity += gravityAcceleration * interpo;
								OnUpdated( interpo );
								return;
							}
						}
					}
					
					transform.position = pos2;

					// Gravity is added after the move, so it affects the next step.
					velocity += gravityAcceleration * interpo;
					
					OnUpdated( interpo );
				}
			}
		}
	}
}
