/*
 * Scream action holding Casts settings, an animation name and a time value.
 */
using GameAI;
using UnityEngine;
namespace Gameplay
{
	public sealed class ScreamAction : ActionBase
	{
		private Casts screamSettings;
		private string screamAnimation;
		private qq config;
		private float screamTime;
		public ScreamAction(Animation am, Entity2 na) : base(am, na)
		{
		}
	}
}
