/*
 * Off-mesh climb action that holds settings, enter and climb animation names, speed, timing and
 * link data. linkSpeed starts from a table value.
 */
using GameAI;
using GameBase;
using UnityEngine;
namespace Gameplay
{
	public sealed class OffMeshClimbAction : ActionBase
	{
		protected ql moveSettings;
		private string enterAnimation;
		private string climbAnimation;
		private float climbSpeed;
		private Entity2 entity;
		private qq config;
		private float climbTime;
		private bool started;
		private bool finished;
		private float linkStartTime;
		private OffMeshLinkData linkData;
		private bool onLink;
		private float linkSpeed = ConstantTable.nif(49306);
		public OffMeshClimbAction(Animation am, Entity2 na) : base(am, na)
		{
			// Keeps the entity passed to the constructor for later use.
			this.entity = na;
		}
	}
}
