/*
 * Configures the queen boss pawn: its move mode, the head bone used for hints, where its name
 * label sits, how its animation is culled and a set of behaviour tuning values applied after the
 * base tuning.
 */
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

		public override Vector3 HeadNamePosition
		{
			get
			{
				// The offset is added in world axes, not rotated with the pawn, so the label sits
				// 0.5 above and 0.2 along world Z from the eye.
				return this.GetEyePosition() + new Vector3(0f, 0.5f, 0.2f);
			}
		}

		protected override void InitializeAnimation(Animation anim)
		{
			base.InitializeAnimation(anim);
			// Animation is culled based on the clip bounds rather than always running.
			anim.cullingType = AnimationCullingType.BasedOnClipBounds;
		}

		protected override void ApplyBrainTuning()
		{
			base.ApplyBrainTuning();
			playerEntity.Behavior.edn.Param1 = 8f;
			playerEntity.Behavior.edn.Param2 = 8f;
			playerEntity.Behavior.edn.Param3 = 0f;
			playerEntity.Behavior.edn.Param4 = 1f;
			playerEntity.Behavior.edn.Param5 = 0f;
			playerEntity.Behavior.edn.Param6 = 0f;
			playerEntity.Behavior.edn.Param7 = 0f;
			playerEntity.Behavior.edw.ehj = 4f;
			playerEntity.Behavior.efe = 7;
			playerEntity.Behavior.eel = 12f;
			playerEntity.Behavior.eem = 12f;
			playerEntity.Behavior.Speeds.WalkSpeed = 6f;
			playerEntity.Behavior.eez = 10f;
			playerEntity.Behavior.AttackRange = 16f;
		}
	}
}
