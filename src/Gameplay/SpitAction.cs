/*
 * Spit action holding Mover05 settings, an animation name and a time value.
 */
using GameAI;
using UnityEngine;
namespace Gameplay
{
	public sealed class SpitAction : ActionBase
	{
		private Mover05 spitSettings;
		private string spitAnimation;
		private qq config;
		private float spitTime;
		public SpitAction(Animation am, Entity2 na) : base(am, na)
		{
		}
	}
}
