/*
 * A boss laser weapon driven by legacy Animation clips. AddTypeSpecificComponents installs a
 * LaserGunState as its fire mode. SetAnimationLayer binds the fire and powerup clips and passes
 * the powerup length to that state. PlayPowerup and PlayFire start their clips and set the aim
 * flag.
 */
using System;
using UnityEngine;
using GameBase;
using Gameplay;

namespace GameAI
{
	sealed class WorldBoss1LaserGun : Weapon
	{
		public WorldBoss1LaserGun()
		{
		}

		private string animName;

		private string powerupName;

		private Animation anim;

		private LaserGunState laserState;

		private Transform muzzle;

		private bool enableAim;

		public UnityEngine.Transform Muzzle
		{
			get
			{
				return muzzle;
			}
			set
			{
				muzzle = value;
			}
		}

		public bool IsEnableAim
		{
			get
			{
				return enableAim;
			}
			set
			{
				enableAim = value;
			}
		}

		/// <summary>
		/// Must run after AddTypeSpecificComponents, which creates laserState; otherwise the
		/// SetPowerupTime call throws.
		/// </summary>
		public void SetAnimationLayer(int layer, UnityEngine.Animation inAnim)
		{
			anim = inAnim;
			animName = StringTable.ays(33108);
			powerupName = StringTable.ays(33139);
			anim[animName].wrapMode = (WrapMode)ConstantTable.ayn(36114);
			anim[animName].layer = layer;
			anim[powerupName].wrapMode = (WrapMode)ConstantTable.ayn(36118);
			anim[powerupName].layer = layer;
			// LaserGunState.StartFire adds this value to StartFireTime, delaying the first shot
			// until the powerup clip has played; the table value acts as a floor for short clips.
			laserState.SetPowerupTime(Mathf.Max(ConstantTable.nif(36122), anim[powerupName].length));
		}

		public void PlayPowerup()
		{
			bool flag = anim.Play(powerupName);
			anim[powerupName].weight = ConstantTable.nif(36126);
			IsEnableAim = ConstantTable.ayn(36130) != 0;
		}

		protected override void AddTypeSpecificComponents()
		{
			IsShowBulletTrail = ConstantTable.ayn(36134) != 0;
			ItemData.Range = ConstantTable.nif(36138);
			laserState = gameObject.AddComponent<LaserGunState>();
			FireModeList[ConstantTable.ayn(36142)] = laserState;
			FireModeList[ConstantTable.ayn(36146)].Init(this, ConstantTable.ayn(36150), ItemData);
		}

		public override Vector3 GetFirePosition()
		{
			if (muzzle != null)
			{
				return muzzle.position;
			}
			return OwnerPawn.Position;
		}

		public override void PlayFire(bool isLoop, int mode)
		{
			bool flag = anim.Play(animName);
			anim[animName].weight = ConstantTable.nif(36154);
			IsEnableAim = ConstantTable.ayn(36158) != 0;
		}

		public void Update()
		{
			WeaponTick();
		}
	}
}
