/*
 * Builds a vehicle armed with a WeaponProjectile that is spawned at its transform and given an
 * item weapon generated from the unique id, after which its config is loaded. The eye and view
 * direction are simply the vehicle's position and forward axis. Firing also plays the reload sound
 * 0.8 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameWeapon;
using GameAI;
using GameBase;
using LocalGame.Weapon;

namespace GameVehicle
{
	public class VehicleDriveScopeProjectile : VehicleBase
	{
		public static string prefabName = "GameVehicle/VehicleJackhammer/VehicleDriveScopeProjectile";

		public override void InitializeVehicle(int weaponUniqueId, Animation anim)
		{
			base.InitializeVehicle(weaponUniqueId, anim);
			
			trackweapon = GameLevel.Spawn<WeaponProjectile>( transform.position, transform.rotation, false );
			trackweapon.Instigator = this;
			
			// The weapon is generated from the unique id passed in, so that id must name a
			// projectile weapon item.
			ItemWeapon inst = ItemGenerator.GenerateOneWeapon<ItemWeapon>( weaponUniqueId, 1, ItemOwnerType.None, 0 );
			trackweapon.ItemWeaponTemplate = inst;
			((WeaponProjectile)trackweapon).LoadConfig();
		}
		
		public override Vector3 GetEyePosition()
	    {
	        return this.transform.position;
	    }
		
		public override Vector3 GetViewDirection(Vector3 punchAngle)
	    {
			return transform.forward;
	    }
		
		public override void PlayFire(bool isLoop)
		{
			base.PlayFire(isLoop);	

			AnimEventHandler evHandler = GetAnimEventHandler();
			if (evHandler != null)
			{
				StartCoroutine( DelayPlayUncockSound() );
			}
		}
		
		IEnumerator DelayPlayUncockSound()
		{
			yield return new WaitForSeconds(0.8f);
			
			// The vehicle may be destroyed during the wait, and a destroyed Unity object compares
			// equal to null.
			if(this != null)
			{
				AnimEventHandler evHandler = GetAnimEventHandler();
				if (evHandler != null)
				{
					evHandler.PlayWeaponSound(SoundType.Reload);	
				}
			}
		}
	}
}
