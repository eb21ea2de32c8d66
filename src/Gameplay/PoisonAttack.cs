/*
 * Boss poison attack run by PoisonRoutine. The routine plays one animation and opens the boss's
 * poison effect selected by poisonEffectIndex. If the object cache returns the prefab at
 * poisonEffectPath, it instantiates the prefab under boss.PoisonSrc. After a table wait it
 * destroys that instance and starts a second animation. It then sets duration from that clip's
 * length plus a table margin, stamps stateStartTime, and sets finished from a table value.
 */
using GameAI;
using GameBase;
using System;
using System.Collections;
using UnityEngine;
namespace Gameplay
{
	public sealed partial class PoisonAttack : ActionBase
	{
		private const string PoisonAnimation01 = "duye01";
		private const string PoisonAnimation02 = "duye02";
		private const string PoisonAnimation03 = "duye03";
		private partial struct PoisonState : ObClassBase
		{
			private uint value;

			/// <summary>
			/// Wraps a raw table value.
			/// </summary>
			public static PoisonState FromValue(int a)
			{
				PoisonState r;
				r.value = (uint)a;
				return r;
			}
			public static PoisonAttack.PoisonState Start = FromValue(ConstantTable.ayn(48714));
			public static PoisonAttack.PoisonState Finish = FromValue(ConstantTable.ayn(48718));
		}
		private Modifier17 settings;
		private float attackTime;
		private bool started;
		private float startTime;
		private Vector3 startPosition;
		private float duration;
		private bool playing;
		private bool finished;
		private Vector3 lookTarget;
		private PoisonAttack.PoisonState state;
		private float stateStartTime;
		private int poisonEffectIndex;
		private string poisonEffectPath = StringTable.ays(36878);
		public PoisonAttack(Animation am, Entity2 na) : base(am, na)
		{
		}
		private IEnumerator PoisonRoutine()
		{
			BossWorm boss = this.owner.GetPawn() as BossWorm;
			this.anim[StringTable.ays(126295)].wrapMode = (WrapMode)ConstantTable.ayn(234438);
			this.CrossFade(StringTable.ays(126295), ConstantTable.nif(234442), (PlayMode)ConstantTable.ayn(234446));
			boss.OpenPoisonEffect(this.poisonEffectIndex);
			GameObject poisonInstance = null;
			// A missing prefab is tolerated: the routine still waits and carries on without an
			// instance.
			UnityEngine.Object poisonPrefab = ResKit.ObjCache.GetObj(this.poisonEffectPath);
			if (poisonPrefab != null)
			{
				poisonInstance = (GameObject)UnityEngine.Object.Instantiate(poisonPrefab);
				// Zero local position and identity rotation place the effect exactly on PoisonSrc,
				// and it follows that transform.
				poisonInstance.transform.parent = boss.PoisonSrc;
				poisonInstance.transform.localPosition = Vector3.zero;
				poisonInstance.transform.localRotation = Quaternion.identity;
			}
			yield return new WaitForSeconds(ConstantTable.nif(234450));
			if (poisonInstance != null)
			{
				UnityEngine.Object.Destroy(poisonInstance);
				poisonInstance = null;
			}
			// Duration depends on the clip's length, so it changes with the animation asset.
			this.duration = this.anim[StringTable.ays(126308)].length + ConstantTable.nif(234458);
			this.CrossFade(StringTable.ays(126308), ConstantTable.nif(234462), (PlayMode)ConstantTable.ayn(234466));
			// realtimeSinceStartup is not affected by Time.timeScale.
			this.stateStartTime = Time.realtimeSinceStartup;
			this.finished = (ConstantTable.ayn(234470) != 0);
		}
	}
}
