/*
 * Declares the shock attack's state: a ShockState wrapper whose Start and Finish values come from
 * the table, the Modifier14 settings, timing, position and look fields, and a transform for the
 * effect named by ShockEffectPath.
 */
using GameAI;
using UnityEngine;
namespace Gameplay
{
	public sealed partial class ShockAttack : ActionBase
	{
		private const string ShockEffectPath = "b:effects/effects_hydralisk.unity3d/Effects_hydralisk_zhendi_01";
		private partial struct ShockState : ObClassBase
		{
			/// <summary>
			/// Stored unsigned; FromValue casts the int, so a negative table value wraps.
			/// </summary>
			private uint value;

			/// <summary>
			/// Wraps a raw table value.
			/// </summary>
			public static ShockState FromValue(int a)
			{
				ShockState r;
				r.value = (uint)a;
				return r;
			}
			public static ShockAttack.ShockState Start = FromValue(ConstantTable.ayn(48602));
			public static ShockAttack.ShockState Finish = FromValue(ConstantTable.ayn(48606));
		}
		private Modifier14 settings;
		private float attackTime;
		private bool started;
		private float startTime;
		private Vector3 startPosition;
		private float duration;
		private bool playing;
		private bool finished;
		private Vector3 lookTarget;
		private ShockAttack.ShockState state;
		private float stateStartTime;
		private Transform effectTransform;
		public ShockAttack(Animation am, Entity2 na) : base(am, na)
		{
		}
	}
}
