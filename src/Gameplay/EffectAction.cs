/*
 * Action holding an effect name, region kind, layer mask and effect time.
 */
using UnityEngine;
namespace Gameplay
{
	public sealed class EffectAction : ActionBase
	{
		private string effectName;
		private RegionKind regionKind;
		private LayerMaskValue layerMask;
		private qq config;
		private float effectTime;
		public EffectAction(Animation am, Entity2 na) : base(am, na)
		{
		}
	}
}
