/*
 * Tracks whether the player stands inside one projectile's area and drives the HP window's danger
 * effect from a count shared by all instances. Each instance takes its radius from the
 * AIWizProjectile on the same object. It adjusts the static count only when the player crosses in
 * or out. Every Update and OnDisable shows the effect while the count is above zero.
 */
using Gameplay;
using UnityEngine;

namespace GameAI
{
	internal sealed class PlayerInProjectileRange : UnityEngine.MonoBehaviour, ObNPMemberBase
	{
		public void Start()
		{
			// Each Start clears only this instance's range state; the shared count of instances that
			// already exist is kept.
			this.isInRange = false;
			this.cachedTransform = base.transform;
			this.rangeRadius = base.GetComponent<AIWizProjectile>().areaRadius;
		}

		public void OnDisable()
		{
			// A disabled area that still held the player takes itself out of the count, so it no
			// longer keeps the effect on.
			if (this.isInRange)
			{
				PlayerInProjectileRange.inRangeCount--;
			}
			BehaviourLocator<HPWindow, UISystem.HPBhvr>.GetInstance().ShowDangerEffect((PlayerInProjectileRange.inRangeCount > 0));
		}

		public void Update()
		{
			GameBase.PlayerController theController = GameBase.PlayerController.TheController;
			if (theController != null)
			{
				// The comparison is strict: with a radius of 6, a player exactly 6 units away
				// counts as outside.
				bool flag = Vector3.Distance(theController.Position, this.cachedTransform.position) < this.rangeRadius;
				if (this.isInRange != flag)
				{
					this.isInRange = flag;
					if (flag)
					{
						PlayerInProjectileRange.inRangeCount++;
					}
					else
					{
						PlayerInProjectileRange.inRangeCount--;
					}
				}
			}
			// This runs every frame even without a player controller, so the effect follows the
			// current count.
			BehaviourLocator<HPWindow, UISystem.HPBhvr>.GetInstance().ShowDangerEffect((PlayerInProjectileRange.inRangeCount > 0));
		}

		private bool isInRange;

		private Transform cachedTransform;

		private float rangeRadius;

		private static int inRangeCount;
	}
}
