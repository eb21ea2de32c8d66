/*
 * Boss pawn with the SpitterWiz move mode that reports its skill state through
 * ICastSkillIndicator. It tunes behaviour after the base tuning and tells the shared boss helper
 * when it dies.
 */
using Gameplay;
using UnityEngine;

namespace GameAI
{
	public class AIradiatorWiz : AIPawn, ICastSkillIndicator
	{
		private int skillCount;

		private bool isAlwaysProjectile;

		public int SpitCounter
		{
			get
			{
				return this.skillCount;
			}
			set
			{
				this.skillCount = value;
			}
		}

		/// <summary>
		/// Only this class or a subclass can set this.
		/// </summary>
		public bool IsBerserkState { get; protected set; }

		/// <summary>
		/// IsCastingSkill reads this flag, so whoever sets IsSkillState controls what the indicator
		/// reports.
		/// </summary>
		public bool IsSkillState
		{
			get
			{
				return this.isAlwaysProjectile;
			}
			set
			{
				this.isAlwaysProjectile = value;
			}
		}

		public string RageAnim
		{
			get
			{
				return "Skill3";
			}
		}

		public bool IsCastingSkill()
		{
			return this.IsSkillState;
		}

		public static string prefabName = "Ds_Testoff_Waver";

		protected override ItemKind GetMoveMode()
		{
			return ItemKind.SpitterWiz;
		}

		protected override void OnDeath()
		{
			base.OnDeath();
			// The boss helper is told of the death only after the base death handling has run.
			this.BossCommon.OnDead();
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
			playerEntity.Behavior.AttackRange = 4f;
			playerEntity.Behavior.efd = 10f;
		}
	}
}
