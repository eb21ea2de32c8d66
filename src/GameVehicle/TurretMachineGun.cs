/*
 * Declares a vehicle weapon with no members of its own, so all its behaviour comes from
 * VehicleWeapon.
 */
using UnityEngine;
using GameWeapon;
using GameAI;
using GameBase;
using LocalGame.Weapon;

namespace GameVehicle
{
	public class TurretMachineGun : VehicleWeapon
	{
		
	}
}
