/*
 * Runs a dropped mine that, once deployed, checks at most once a second whether its next blast
 * delay has passed. If it has, the mine damages each living, non-allied, non-invincible AI pawn in
 * range other than its owner. OnCreate fills the delay table and starts the effects, and Update
 * reads that table, so OnCreate must run first. A blast that hits nobody is not counted, and after
 * MAX_WARNING counted blasts the mine and the drop destroy themselves.
 */
using System.Collections.Generic;
using UnityEngine;
using GameWeapon;
using GameBase;
using GameAI;

namespace GameWeapon
{
	public class WeaponDropMine : WeaponDrop
	{
		private const int MAX_WARNING = 3;
		int warningCount = 0;
		private float warningInterval;
		private float lastWarning;
		bool deployed;
		WeaponMine weaponMine;
		/// <summary>
		/// Blast delays indexed by warningCount, each measured from warningInterval, which holds
		/// the time of the previous counted blast; OnCreate fills slots 0 to 2.
		/// </summary>
		float[] explodeTime = new float[4];

		public bool IsDeployed
		{
			get { return deployed; }
			set { deployed = value; }
		}

		public WeaponMine WeaponMine
		{
			get { return weaponMine; }
			set { weaponMine = value; }
		}

		public void Update()
		{
			// Unity's overloaded equality reports a destroyed component as null, so a drop that
			// was removed after its last blast does no further work.
			if ( this == null )
				return;

			base.Update();
			if ( IsDeployed )
			{
				if ( Time.time - lastWarning > 1f )
				{
					lastWarning = Time.time;
					// Example: with Property2 of 5, the second blast needs more than 5 seconds
					// since the first counted one, and until then each once-a-second check passes
					// over.
					if ( Time.time - warningInterval > explodeTime[warningCount] )
					{
						PawnBase pawnBase = owner as PawnBase;
						// Example: PropDamageA 2, an owner PropPropertyParam of 10 and PropDamageB
						// 5 give 25 damage to each pawn hit, and every hit of this blast shares
						// one bulletId.
						float damage = itemWeapon.PropDamageA * pawnBase.UseProperty.PropPropertyParam + itemWeapon.PropDamageB;
						bool exploded = false;
						long bulletId = BulletGUID.GenerateBulletGUID();

						List<AIPawn> objs = GameLevel.FindObjectsOfType<AIPawn>();
						foreach ( AIPawn aiPawn in objs )
						{
							if ( pawnBase == aiPawn || aiPawn.Dead )
							{
								continue;
							}
							float dis = Vector3.Distance( aiPawn.Position, Position );
							if ( dis < itemWeapon.Range )
							{
								if ( !aiPawn.IsTeammate( pawnBase ) )
								{
									if ( !aiPawn.IsInvincible() )
									{
										// Pooled parameter object, returned with PushBack right
										// after TakeDamage, so it must not be kept past this loop.
										DamageParam damageData = DamageParam.Pop();
										damageData.SetParam( Position, Vector3.Normalize( aiPawn.Position - Position ),
											damage, AttackerType.ONLY_DAMAGE, pawnBase,
											itemWeapon.ItemTypeId, HitBoxPos.Body, 0, bulletId, 0, 0 );
										aiPawn.TakeDamage( damageData );
										damageData.PushBack();
										exploded = true;
									}
								}
							}
						}
						// Only a blast that damaged someone advances the count and resets the
						// delay start; with no target the same delay is checked again a second
						// later.
						if ( exploded )
						{
							PlayExplodeEffect( Position );
							warningInterval = Time.time;
							warningCount += 1;
							if ( warningCount >= MAX_WARNING )
							{
								WeaponMine.Destroy();
								Destroy();
							}
						}
					}
				}
			}
		}

		void PlayExplodeEffect( Vector3 vector3 )
		{
			EffectBox box = EffectDatabase.GetWeaponEffect( itemWeapon.ItemTypeId, EffectType.AttackHit, TextureType.Attack );
			if ( !EffectDatabase.ValidBox( box ) )
			{
				return;
			}
			GameObject obj = GameObject.Instantiate(box.Prefab, transform.position, Quaternion.identity);
			EngineUtil.AutoDestroyEffectObj( obj );
		}

		public void OnCreate( bool isDeployed )
		{
			explodeTime[0] = Time.time;
			explodeTime[1] = itemWeapon.Property2;
			explodeTime[2] = itemWeapon.Property3;
			IsDeployed = isDeployed;
			// The handler is added when missing, so the weapon effects below always have one to
			// play on.
			AnimEventHandler animEvent = GetComponent<AnimEventHandler>();
			if ( animEvent == null )
			{
				animEvent = gameObject.AddComponent<AnimEventHandler>();
			}
			if ( animEvent != null )
			{
				animEvent.OwnerType = AnimEventHandler.HandlerOwnerType.Weapon;
				animEvent.FirstView = false;
				animEvent.SetWeaponInfo( itemWeapon.ItemTypeId, itemWeapon.StarParam );
			}
			if ( IsDeployed )
				animEvent.PlayWeaponEffect( EffectType.WpDeploy );
			else
			{
				animEvent.PlayWeaponEffect( EffectType.WpAnimStart );
			}
			if ( IsDeployed )
			{
				SoundDatabase.PlayWeaponSound( audioSource, itemWeapon.ItemTypeId, SoundType.SOUND_FINAL, TextureType.Attack );
				EffectBox box = EffectDatabase.GetWeaponEffect( itemWeapon.ItemTypeId, EffectType.WpDeployed, TextureType.Attack );
				if ( EffectDatabase.ValidBox( box ) )
				{
					GameObject deploy = GameObject.Instantiate(box.Prefab, transform.position, Quaternion.identity);
					// Parented so the deployed effect follows the mine and is destroyed along with
					// it.
					deploy.transform.parent = transform;
				}
			}
		}
	}
}
