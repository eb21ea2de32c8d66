/*
 * Runs a worm boss with two paths. In its Opening mood it plays a chain of animations and then
 * removes itself; in any other mood it becomes invincible and drops missiles on fixed target
 * points until it is destroyed. ApplyBrainTuning collects the target positions, SetupMoodActions
 * picks the path, and OnAnimFinish moves the opening chain forward. Destroy and the missile
 * coroutine share the mIsDestroyed flag, which stops the rain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Gameplay;

namespace GameAI
{
	public partial class BossWormEscape : BossWorm, IAnimationPlayer
	{
		public class Constant
		{
			public const float MissileRainHeight = 50f;
			public const float MissileRainTime = 0.2f;
			public const float MissileRainInterval = 0.1f;
		}

		/// <summary>
		/// Destroy sets this and StartExiting clears it. MissileRainRoutine checks it before every
		/// spawn.
		/// </summary>
		bool mIsDestroyed;
		bool mIsExiting;
		/// <summary>
		/// ApplyBrainTuning fills this list; if it stays empty, the missile rain ends at once.
		/// </summary>
		List<Vector3> mMissileTargets = new List<Vector3>();

		public override void Destroy()
		{
			mIsDestroyed = true;
			base.Destroy();
		}

		protected override void ApplyBrainTuning()
		{
			base.ApplyBrainTuning();

			// Locate points
			Object[] arrObjs = Resources.FindObjectsOfTypeAll(typeof(BossMissileTarget));
			for (int i = 0; i < arrObjs.Length; i++)
			{
				BossMissileTarget obj = (BossMissileTarget)arrObjs[i];
				if (obj.name == StringTable.ays(32278)
					|| obj.name == StringTable.ays(32297)
					|| obj.name == StringTable.ays(32316)
					|| obj.name == StringTable.ays(32335)
					|| obj.name == StringTable.ays(32354)
					|| obj.name == StringTable.ays(32373)
					|| obj.name == StringTable.ays(32392)
					|| obj.name == StringTable.ays(32411)
					|| obj.name == StringTable.ays(32430)
					|| obj.name == StringTable.ays(32449)
					|| obj.name == StringTable.ays(32468)
					|| obj.name == StringTable.ays(32487))
				{
					mMissileTargets.Add(obj.transform.position);
				}
			}
		}

		/// <summary>
		/// Empty, so health never changes the mood here; BeginPerform or the base class sets it.
		/// </summary>
		protected override void UpdateMoodByHealth()
		{
		}

		protected override void SetupMoodActions()
		{
			if (CurrentMood == Step.Opening)
			{
				PlayAnim(StringTable.ays(29528));
				actionIndex = 3;
				actionQueue.Clear();
				actionQueue.Add(StringTable.ays(29992));
				actionQueue.Add(StringTable.ays(32169));
				actionQueue.Add(StringTable.ays(30012));
				actionQueue.Add(StringTable.ays(30165));
				actionQueue.Add(StringTable.ays(32178));

				StartCoroutine(RunRemoveActionRoutine());
			}
			else
			{
				mIsExiting = true;
				actionIndex = 0;
				actionQueue.Clear();
				actionQueue.Add(StringTable.ays(32506));

				StartExiting();
				PlayAnim(StringTable.ays(32515));
			}
		}

		public override bool IsInvincible()
		{
			// While exiting, the boss takes no damage, whatever the base rule says.
			if (mIsExiting)
			{
				return true;
			}

			return base.IsInvincible();
		}

		protected override bool IsEscapeTriggered()
		{
			// Guards the division against a zero maximum; for example, 400 of 1000 gives 0.4,
			// which is at or below 0.5, so the escape triggers.
			if (MaxHealth > 0.01f)
			{
				float fProportion = Health / MaxHealth;
				if (fProportion <= 0.5f)
				{
					return true;
				}
			}

			return base.IsEscapeTriggered();
		}

		public void OnAnimFinish(string animName)
		{
			// Only the Opening mood reacts; each finished clip starts the next one. The last clip
			// lets the player fire again, raises the end-of-perform event and destroys the boss a
			// frame later.
			if (CurrentMood == Step.Opening)
			{
				if (animName == StringTable.ays(32515))
				{
					PlayAnim(StringTable.ays(29528));
				}
				else if (animName == StringTable.ays(29528))
				{
					mIsDestroyed = false;
					PlayAnim(StringTable.ays(32534));
				}
				else if (animName == StringTable.ays(32534))
				{
					PlayerEntity.mAllowFire = true;
					NotifyBossEndPerformEvent();
					StartCoroutine(DestroyAfterFrame());
				}
			}
		}

		IEnumerator DestroyAfterFrame()
		{
			// Destruction waits until the end of the current frame instead of running inside the
			// animation callback.
			yield return new WaitForEndOfFrame();

			Destroy();
		}

		public void BeginPerform()
		{
			// Forces the Opening mood, then builds its action queue and starts the animation
			// chain.
			CurrentMood = Step.Opening;
			SetupMoodActions();
		}

		void NotifyBossEndPerformEvent()
		{
			GameLevel.Get().SimpleEventHost.InjectSimpleEvent<GameBase.BossEndPerformEvent>();
		}

		void StartExiting()
		{
			mIsDestroyed = false;
			StartCoroutine(MissileRainRoutine());
		}

		/// <summary>
		/// Drops one missile on each target point in turn, MissileRainInterval apart, from
		/// MissileRainHeight above it, round after round until the boss is destroyed. Each missile
		/// carries the boss's attack and the blast of the worm's own projectiles.
		/// </summary>
		IEnumerator MissileRainRoutine()
		{
			// With 12 targets found, one round lasts 12 × 0.1 = 1.2 seconds, and rounds repeat.
			while (!mIsDestroyed && mMissileTargets.Count > 0)
			{
				foreach (Vector3 target in mMissileTargets)
				{
					// Checked again inside the round, so destruction stops the rain between two
					// missiles rather than after a whole round.
					if (mIsDestroyed)
					{
						yield break;
					}
					BossWormMissileRain missile = GameLevel.Spawn<BossWormMissileRain>(this, target + Vector3.up * Constant.MissileRainHeight, Quaternion.identity, false, null);
					missile.SetParams(playerEntity.GetAtk(), 10000, target, 1, Constant.MissileRainTime);
					yield return new WaitForSeconds(Constant.MissileRainInterval);
				}
			}
		}
	}
}
