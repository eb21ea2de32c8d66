/*
 * A boss machine gun whose fire mode is a RecoilConfig. Its muzzle effect and sound come from an
 * AnimEventHandler that Deploy attaches to the muzzle.
 */
using System;
using UnityEngine;
using GameBase;
using Gameplay;

namespace GameAI
{
	sealed class WorldBoss1MachineGun : Weapon
	{
		public WorldBoss1MachineGun()
		{
		}

		private AnimEventHandler ahandler;

		private Transform muzzle;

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

		/// <summary>
		/// Muzzle must be assigned before this call, or Muzzle.gameObject throws; the two ids set
		/// the sound and effect groups the handler plays.
		/// </summary>
		public void Deploy(int sndGrpID, int effectGrpID)
		{
			ahandler = Muzzle.gameObject.AddComponent<AnimEventHandler>();
			ahandler.OwnerType = (AnimEventHandler.HandlerOwnerType)ConstantTable.ayn(36038);
			ahandler.FirstView = ConstantTable.ayn(36042) != 0;
			ahandler.PlayerSoundGroupId = sndGrpID;
			ahandler.PlayerEffectGroupId = effectGrpID;
		}

		protected override void AddTypeSpecificComponents()
		{
			IsShowBulletTrail = ConstantTable.ayn(36046) != 0;
			ItemData.Range = ConstantTable.nif(36050);
			// RecoilConfig is an automatic fire mode carrying this gun's offsets and spread.
			FireModeList[ConstantTable.ayn(36054)] = gameObject.AddComponent<RecoilConfig>();
			FireModeList[ConstantTable.ayn(36058)].Init(this, ConstantTable.ayn(36062), ItemData);
		}

		/// <summary>
		/// Falls back to the owner's position while no muzzle is assigned.
		/// </summary>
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
			// Until Deploy has run there is no handler, so firing shows and plays nothing.
			if (ahandler != null)
			{
				ahandler.PlayPlayerEffect((EffectType)ConstantTable.ayn(36066));
				ahandler.PlayPlayerSound((SoundType)ConstantTable.ayn(36070));
			}
		}

		public void Update()
		{
			WeaponTick();
		}
	}
}
