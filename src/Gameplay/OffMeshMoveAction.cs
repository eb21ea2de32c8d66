using GameAI;
using GameBase;
using UnityEngine;
namespace Gameplay
{
	public class OffMeshMoveAction : ActionBase
	{
		protected Mover04 moveSettings;
		private string enterAnimation;
		private string moveAnimation;
		private float moveSpeed;
		private Entity2 entity;
		private qq config;
		private float moveTime;
		private bool started;
		private bool arrived;
		private bool finished;
		private float linkStartTime;
		private OffMeshLinkData linkData;
		private bool onLink;
		/// <summary>
		/// Speed used while crossing a navigation link.
		/// </summary>
		private float linkSpeed = ConstantTable.nif(49110);
		public OffMeshMoveAction(Animation am, Entity2 na) : base(am, na)
		{
			// Keeps the owner typed as Entity2 for link handling.
			this.entity = na;
		}
	}
}
