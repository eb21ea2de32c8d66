using UnityEngine;
using GameBase;
namespace Gameplay
{
	sealed class LaserGunState : AutoFireMode
	{
		private GameAI.WorldBoss1LaserGun laserGun;
		/// <summary>
		/// All state values are read from the constant table when the component is constructed.
		/// </summary>
		public LaserGunState()
		{
			icm = ConstantTable.ayn(36098);
			icg = ConstantTable.ayn(36102) != 0;
			hwu = ConstantTable.nif(36106);
			hwv = ConstantTable.nif(36110);
		}

		private float powerupTime;

		/// <summary>
		/// The powerup clip's length: each press fires its first shot only once the powerup has played.
		/// </summary>
		public void SetPowerupTime(float time)
		{
			powerupTime = time;
		}

		public override void StartFire()
		{
			StartFireTime += powerupTime;
			base.StartFire();
		}
	}
}
