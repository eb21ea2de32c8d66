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

		/// <summary>
		/// Sends the entity's nav agent to the destination of the settings, stopping at their
		/// stopping distance.
		/// </summary>
		public void Start(Mover04 settings)
		{
			moveSettings = settings;
			started = true;
			arrived = false;
			finished = false;
			moveTime = Time.time;
			NavMeshAgent nav = entity.CachedNav;
			if (nav != null && nav.enabled)
			{
				nav.stoppingDistance = settings.StoppingDistance;
				nav.SetDestination(settings.Destination);
				nav.Resume();
			}
		}

		/// <summary>
		/// True once the entity is within the stopping distance of the destination, or the move
		/// was stopped.
		/// </summary>
		public bool IsDone()
		{
			if (started && !arrived)
			{
				Vector3 to = moveSettings.Destination - entity.GetPosition();
				to.y = 0f;
				arrived = to.magnitude <= Mathf.Max(moveSettings.StoppingDistance, 0.1f);
			}
			return arrived || finished;
		}

		/// <summary>
		/// Halts the nav agent where it is.
		/// </summary>
		public void Stop()
		{
			finished = true;
			NavMeshAgent nav = entity.CachedNav;
			if (nav != null && nav.enabled)
			{
				nav.Stop();
			}
		}
	}
}
