/*
 * Models an engine that burns fuel over time and is refuelled by pawns carrying a power tag into
 * its trigger zone. Update subtracts ConsumePer3s about every three seconds, refreshes the fuel or
 * warning bar, toggles the running animation and reports capacity. TriggerEnter adds the capacity
 * a pawn delivers, clears its tag, and fires SuccessCallBack when the maximum is reached or
 * FinishAddFuelCallBack otherwise. Once the task is marked finished, Update stops consuming.
 */
using System;
using Gameplay;
using UISystem;
using UnityEngine;

namespace GamePlayTarget
{
	public class EngineNpc : SceneNpc
	{
		public delegate void CapacityChangeNotify(int curCapacity, int maxCapacity);

		public delegate void EngineNpcCallBack(EngineNpc param);

		public EngineNpc.CapacityChangeNotify ChangeCapacityCallBack;

		public EngineNpc.EngineNpcCallBack FinishAddFuelCallBack;

		public EngineNpc.EngineNpcCallBack SuccessCallBack;

		public int ConsumePer3s;

		public Animation Anim;

		public string AnimName;

		public int ConsumNumShowEffect;

		public ZoneTriger Zone;

		/// <summary>
		/// Must be set through SetMaxCapacity before progress means anything; at 0 GetProgress
		/// reports full.
		/// </summary>
		private int m_MaxCapcacity;

		private int m_CurCapacity;

		private float m_CheckLasttime;

		private float m_CheckTime;

		/// <summary>
		/// Fuel burned since the last refuel. It is reset by each delivery that does not complete
		/// the task and compared with ConsumNumShowEffect to choose the warning bar.
		/// </summary>
		private int m_ConsumAddNum;

		private TaskProgressbarView m_ProgressbarView;

		private bool m_PowerTaskFinished;

		public void Start()
		{
			this.m_CheckLasttime = 3f;
			// Starting far in the past makes the first Update consume at once instead of waiting
			// three seconds.
			this.m_CheckTime = -1000f;
			this.m_ConsumAddNum = 0;
			this.m_ProgressbarView = BehaviourLocator<TaskProgressbarView, TaskProgressbarBhvr>.GetInstance();
			if (this.Zone != null)
			{
				this.Zone.Register(new ZoneTriger.TrigerNotify(this.TriggerEnter), true, null, false);
			}
			this.m_PowerTaskFinished = false;
		}

		public void SetMaxCapacity(int param)
		{
			this.m_MaxCapcacity = param;
		}

		public void TriggerEnter(Collider collider)
		{
			if (collider == null)
			{
				return;
			}
			GameBase.Pawn component = collider.GetComponent<GameBase.Pawn>();
			if (component == null)
			{
				return;
			}
			// A zero IsPowerTarget tag means the pawn carries nothing; clearing it below stops the
			// same load being counted twice.
			if (component.GetTag(GameBase.Pawn.PawnTag.IsPowerTarget) == 0)
			{
				return;
			}
			this.m_CurCapacity += component.GetTag(GameBase.Pawn.PawnTag.PowerEngine_Capacity);
			component.SetTag(GameBase.Pawn.PawnTag.IsPowerTarget, 0);
			if (this.ChangeCapacityCallBack != null)
			{
				this.ChangeCapacityCallBack(this.m_CurCapacity, this.m_MaxCapcacity);
			}
			if (this.m_ProgressbarView != null)
			{
				this.m_ProgressbarView.Hit(TaskProgressbarView.EffectType.INCREASE);
			}
			// Completion needs both capacity at or above the maximum and a SuccessCallBack; the
			// early return leaves m_ConsumAddNum unchanged.
			if (this.m_CurCapacity >= this.m_MaxCapcacity && this.SuccessCallBack != null)
			{
				this.m_PowerTaskFinished = true;
				if (this.m_ProgressbarView != null)
				{
					this.m_ProgressbarView.FinishProgress();
				}
				this.SuccessCallBack(this);
				return;
			}
			else if (this.FinishAddFuelCallBack != null)
			{
				this.FinishAddFuelCallBack(this);
			}
			this.m_ConsumAddNum = 0;
		}

		public void Update()
		{
			// Runs only when more than m_CheckLasttime seconds have passed, so consumption happens
			// per interval, not per frame.
			if (Time.time - this.m_CheckTime <= this.m_CheckLasttime || this.m_PowerTaskFinished)
			{
				return;
			}
			this.m_CheckTime = Time.time;
			this.m_CurCapacity -= this.ConsumePer3s;
			this.m_ConsumAddNum += this.ConsumePer3s;
			if (this.m_CurCapacity > 0 && this.m_ProgressbarView != null)
			{
				this.m_ProgressbarView.Hit(TaskProgressbarView.EffectType.DECREASE);
			}
			if (this.m_ConsumAddNum > this.ConsumNumShowEffect && this.m_CurCapacity > 0)
			{
				if (this.m_ProgressbarView != null)
				{
					this.m_ProgressbarView.ShowProgressbar(TaskProgressbarBhvr.Type.ENGINE_FUEL_WARNING, this.GetProgress(), true);
				}
			}
			else if (!this.m_PowerTaskFinished && this.m_ProgressbarView != null)
			{
				this.m_ProgressbarView.ShowProgressbar(TaskProgressbarBhvr.Type.ENGINE_FUEL, this.GetProgress(), true);
			}
			// Any level under 60 is treated as empty: the stored capacity is zeroed and the engine
			// animation stops.
			if (this.m_CurCapacity < 60)
			{
				this.m_CurCapacity = 0;
				this.SetEngineAnim(false);
			}
			else
			{
				this.SetEngineAnim(true);
			}
			if (this.ChangeCapacityCallBack != null)
			{
				this.ChangeCapacityCallBack(this.m_CurCapacity, this.m_MaxCapcacity);
			}
		}

		public float GetProgress()
		{
			float result;
			if (this.m_MaxCapcacity == 0)
			{
				result = 1f;
			}
			else
			{
				// E.g. 150 of 300 gives 0.5.
				result = this.m_CurCapacity / (float)this.m_MaxCapcacity;
			}
			return result;
		}

		private void SetEngineAnim(bool on)
		{
			if (this.Anim == null)
			{
				return;
			}
			if (this.AnimName == null)
			{
				return;
			}
			if (!on)
			{
				if (this.Anim.isPlaying)
				{
					this.Anim.Stop(this.AnimName);
				}
				if (base.GetComponent<AudioSource>() == null)
				{
					return;
				}
				SoundDatabase.PlaySound(base.GetComponent<AudioSource>(), null, false);
			}
			else
			{
				if (this.Anim == null)
				{
					return;
				}
				// Returning while already playing keeps the looping animation and sound from
				// restarting every interval.
				if (this.Anim.isPlaying)
				{
					return;
				}
				this.Anim.wrapMode = WrapMode.Loop;
				this.Anim.Play(this.AnimName);
				if (base.GetComponent<AudioSource>() == null)
				{
					return;
				}
				base.GetComponent<AudioSource>().loop = true;
				SoundDatabase.PlaySound(base.GetComponent<AudioSource>(), null, false);
			}
		}
	}
}
