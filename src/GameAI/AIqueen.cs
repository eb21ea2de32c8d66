using Gameplay;
using UnityEngine;

namespace GameAI
{
	public class AIqueen : AIPawn
	{
		public static string prefabName = "me_eve_boss";

		protected override ItemKind GetMoveMode()
		{
			return ItemKind.BugQueen;
		}

		protected override string GetHeadBoneName()
		{
			return "MSGBOSSHINT_dg03_boss01";
		}

		/// <summary>
		/// The name tag sits half a unit above and a fifth of a unit in front of the eye position.
		/// </summary>
		public override Vector3 HeadNamePosition
		{
			get
			{
				return this.GetEyePosition() + new Vector3(0f, 0.5f, 0.2f);
			}
		}

		protected override void InitializeAnimation(Animation anim)
		{
			base.InitializeAnimation(anim);
			// Clip-bound culling keeps the boss animating while its root is off screen but its
			// limbs are still visible.
			anim.cullingType = AnimationCullingType.BasedOnClipBounds;
		}

		/// <summary>
		/// Brain tuning for the queen; the subclasses call this first and then override some of the
		/// values.
		/// </summary>
		protected override void ApplyBrainTuning()
		{
			base.ApplyBrainTuning();
			playerEntity.drg.edn.egi = 8f;
			playerEntity.drg.edn.egj = 8f;
			playerEntity.drg.edn.egk = 0f;
			playerEntity.drg.edn.egl = 1f;
			playerEntity.drg.edn.egm = 0f;
			playerEntity.drg.edn.egn = 0f;
			playerEntity.drg.edn.ego = 0f;
			playerEntity.drg.edw.ehj = 4f;
			playerEntity.drg.efe = 7;
			playerEntity.drg.eel = 12f;
			playerEntity.drg.eem = 12f;
			playerEntity.drg.edk.egg = 6f;
			playerEntity.drg.eez = 10f;
			playerEntity.drg.efa = 16f;
		}
	}
}
