/*
 * A Weapon whose only mode, AutoFireMode in slot 0, is set non-continuous once config loads.
 */
using UnityEngine;

namespace GameWeapon
{
	public class WeaponFamas : GameBase.Weapon {
		
		public WeaponFamas()
		{
		}
		
		public override void LoadConfig()
		{
			base.LoadConfig();
			Gameplay.AutoFireMode attack = FireModeList[0] as Gameplay.AutoFireMode;
			attack.IsContinuous = false;
		}
		
		protected override void AddTypeSpecificComponents()
		{
			base.AddTypeSpecificComponents ();
			FireModeList[0] = gameObject.AddComponent<Gameplay.AutoFireMode>();
			FireModeList[0].Init(this, 0, this.ItemWeapon);
		}
	}
}
