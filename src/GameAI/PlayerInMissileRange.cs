/*
 * Tracks whether the player stands inside the radius of the BossMissileTarget on the same
 * GameObject, using a count shared by every instance. Each instance changes the count only when
 * its own inside state flips. The count is pushed to the HP window's danger effect every frame and
 * on disable.
 */
using UnityEngine;
using GameBase;
using UISystem;
using Gameplay;

namespace GameAI
{
	sealed class PlayerInMissileRange : MonoBehaviour, ObNPMemberBase
	{
		public PlayerInMissileRange()
		{
		}

		static PlayerInMissileRange()
		{
		}

		private bool isInside;

		private Transform tansform;

		private float newradius;

		private static int count;

		public void Start()
		{
			PlayerInMissileRange.count = ConstantTable.ayn(36162);
			this.tansform = transform;
			// Start needs a BossMissileTarget on this GameObject; without one, reading radius
			// throws.
			this.newradius = GetComponent<BossMissileTarget>().radius;
		}

		public void OnDisable()
		{
			if (this.isInside)
			{
				PlayerInMissileRange.count -= ConstantTable.ayn(36166);
			}
			BehaviourLocator<HPWindow, HPBhvr>.GetInstance().ShowDangerEffect(PlayerInMissileRange.count > ConstantTable.ayn(36170));
		}

		public void Update()
		{
			PlayerController playerController = PlayerController.TheController;
			if (playerController != null)
			{
				// The comparison is strict, so a player exactly on the radius counts as outside.
				bool flag = Vector3.Distance(playerController.Position, this.tansform.position) < this.newradius;
				if (this.isInside != flag)
				{
					this.isInside = flag;
					if (flag)
					{
						PlayerInMissileRange.count += ConstantTable.ayn(36174);
					}
					else
					{
						PlayerInMissileRange.count -= ConstantTable.ayn(36178);
					}
				}
			}
			BehaviourLocator<HPWindow, HPBhvr>.GetInstance().ShowDangerEffect(PlayerInMissileRange.count > ConstantTable.ayn(36182));
		}
	}
}
