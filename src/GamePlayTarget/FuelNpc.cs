/*
 * Fuel pickup: while the current target is a CarriageFuelTarget, an empty-handed pawn entering its
 * zone is tagged with Capacity, PickUpCallBack fires, and the pickup hides itself.
 */
using UnityEngine;

namespace GamePlayTarget
{
	public class FuelNpc : SceneNpc
	{
		public delegate void PickUpTarget(FuelNpc param);

		public FuelNpc.PickUpTarget PickUpCallBack;

		public int Capacity;

		public Animation Anim;

		public string AnimName;

		public ZoneTriger Zone;

		public void Start()
		{
			// Without Anim and AnimName the zone is never registered, so pickups need both to be
			// set.
			if (this.Anim == null)
			{
				return;
			}
			if (this.AnimName == null)
			{
				return;
			}
			if (this.Zone != null)
			{
				this.Zone.Register(new ZoneTriger.TrigerNotify(this.TriggerEnter), true, null, false);
			}
			this.Anim.wrapMode = WrapMode.Loop;
			this.Anim.Play(this.AnimName);
		}

		public void TriggerEnter(Collider collider)
		{
			if (collider == null)
			{
				return;
			}
			GameBase.Pawn component = collider.GetComponent<GameBase.Pawn>();
			if (component == null || !(GameBase.GamePlay.Instance.CurTarget is CarriageFuelTarget))
			{
				return;
			}
			// A pawn already carrying a load cannot take another.
			if (component.GetTag(GameBase.Pawn.PawnTag.IsPowerTarget) != 0)
			{
				return;
			}
			component.SetTag(GameBase.Pawn.PawnTag.IsPowerTarget, this.Capacity);
			if (this.PickUpCallBack != null)
			{
				this.PickUpCallBack(this);
			}
			base.gameObject.SetActive(false);
		}
	}
}
