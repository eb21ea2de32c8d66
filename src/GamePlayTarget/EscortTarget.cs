/*
 * Runs an escort objective: an AI spawned at the start point must be walked to the end point
 * alive. OnStart subscribes to kill events, spawns the AI, registers both zones and sets the meet
 * text. The player entering the start zone activates the AI's route and shows its HP bar. OnTick
 * switches between the too-far and follow texts by distance, OnKilling starts a revive wait when
 * another pawn kills the AI, and the AI reaching the end point succeeds. OnRevive and
 * OnPlayerRevived restore the AI; a refused revive fails.
 */
using System;
using Gameplay;
using UISystem;
using UnityEngine;

namespace GamePlayTarget
{
	public class EscortTarget : BaseTarget
	{
		private int mStartMessageId;

		private EscortedAIStartPoint mStartPoint;

		private EscortedAIEndPoint mEndPoint;

		private GameAI.AInpc mEscortedAI;

		/// <summary>
		/// Set by the player's first entry into the start zone. Until then OnTick does nothing, and
		/// later entries are ignored.
		/// </summary>
		private bool mEscortedAIActived;

		private float mTimestamp;

		/// <summary>
		/// Last distance that changed the goal text; starting at 0 means the first change can only
		/// be to the too-far text.
		/// </summary>
		private float mDistance;

		/// <summary>
		/// Serves as the AI's start-move distance and as the upper edge of the 4.5 to 5 band used
		/// for the distance texts.
		/// </summary>
		private float mStartMoveDistance = 5f;

		public GameAI.AInpc EscortedAI
		{
			get
			{
				return this.mEscortedAI;
			}
		}

		protected override void LoadStaticData(CSVTable targetT)
		{
			base.LoadStaticData(targetT);
			this.mStartMessageId = CastUtil.ParseInt(targetT[this.mTargetId][104], 0);
		}

		private void OnRespawn(GameAI.AInpc npc)
		{
			// Moves the guide marker from the old body to the respawned one and rewires
			// RespawnNotify so later respawns are tracked too.
			GuideHelper.Instance().RemoveNpc(this.mEscortedAI.gameObject);
			this.mEscortedAI = npc;
			this.mEscortedAI.RespawnNotify = new GameAI.AInpc.OnRespawn(this.OnRespawn);
			GuideHelper.Instance().AddNpc(this.mEscortedAI.gameObject, false);
		}

		protected override void OnStart()
		{
			GameFlow.GetEventCenter().Register<LocalGame.Event.OnKilling>(new LocalGame.Event.OnKilling(this.OnKilling));
			this.mStartPoint = (UnityEngine.Object.FindObjectOfType(typeof(EscortedAIStartPoint)) as EscortedAIStartPoint);
			if (this.mStartPoint != null)
			{
				this.mStartPoint.Register(new EscortedAIStartPoint.PawnEnterZoneNotify(this.PawnEnterZoneNotify));
				// The RespawnNotify hookup below runs on the result of SpawnAI cast to AInpc.
				this.mEscortedAI = (this.mStartPoint.SpawnAI(this.mGamePlay.GameLevel) as GameAI.AInpc);
				this.mEscortedAI.RespawnNotify = new GameAI.AInpc.OnRespawn(this.OnRespawn);
			}
			this.mEndPoint = (UnityEngine.Object.FindObjectOfType(typeof(EscortedAIEndPoint)) as EscortedAIEndPoint);
			if (this.mEndPoint != null)
			{
				this.mEndPoint.Register(new EscortedAIEndPoint.AIEnterZoneNotify(this.AIEnterZoneNotify));
			}
			if (this.mEscortedAI != null)
			{
				this.mEscortedAI.StartMoveDistance = this.mStartMoveDistance;
				GuideHelper.Instance().AddNpc(this.mEscortedAI.gameObject, false);
			}
			if (this.mStartMessageId > 0)
			{
				GameMessage.ReceiveMessage(this.mStartMessageId, new object[0]);
			}
			this.SetGoadText(StaticText.TextType.ESCORT_MEET_NPC);
		}

		protected override void SetGoadText(StaticText.TextType textId)
		{
			this.mGoalTextId_Static = textId;
			this.mGoadText = StaticText.LoadString(textId);
			// Only the meet and protect texts take the AI's nickname as a format argument, so
			// mEscortedAI must exist whenever they are set.
			if (textId == StaticText.TextType.ESCORT_MEET_NPC || textId == StaticText.TextType.ESCORT_PROTECT_NPC)
			{
				this.mGoadText = string.Format(this.mGoadText, this.mEscortedAI.NickName);
			}
			TaskGoalTextView taskGoalTextView = BehaviourLocator<TaskGoalTextView, TaskGoalTextBhvr>.GetInstance();
			if (taskGoalTextView != null)
			{
				taskGoalTextView.SetTaskText(this.mTargetType, 0, this.mGoalTextId_Static);
			}
		}

		/// <summary>
		/// Rebuilds the text from the stored type on each call rather than returning the cached
		/// string.
		/// </summary>
		public override string GetGoadText()
		{
			this.mGoadText = StaticText.LoadString(this.mGoalTextId_Static);
			if (this.mGoalTextId_Static == StaticText.TextType.ESCORT_MEET_NPC || this.mGoalTextId_Static == StaticText.TextType.ESCORT_PROTECT_NPC)
			{
				this.mGoadText = string.Format(this.mGoadText, this.mEscortedAI.NickName);
			}
			return this.mGoadText;
		}

		protected override void OnTick()
		{
			if (!this.mEscortedAIActived)
			{
				return;
			}
			// Checks the distance at most every 0.2 seconds.
			if (Time.time - this.mTimestamp > 0.2f)
			{
				GameBase.PlayerPawnBase mainChar = Shortcut.GetMainChar();
				if (mainChar != null && this.mEscortedAI != null)
				{
					float magnitude = (mainChar.Position - this.mEscortedAI.Position).magnitude;
					// Hysteresis: too-far needs more than 5 after a last distance under 4.5, and
					// follow needs under 4.5 after one over 5, so distances between 4.5 and 5
					// never flip the text. E.g. 6 after 3 shows too far; 4 after 6 shows follow.
					if (magnitude > this.mStartMoveDistance && this.mDistance < this.mStartMoveDistance - 0.5f)
					{
						this.SetGoadText(StaticText.TextType.ESCORT_TOO_FAR);
						this.mDistance = magnitude;
					}
					else if (magnitude < this.mStartMoveDistance - 0.5f && this.mDistance > this.mStartMoveDistance)
					{
						this.SetGoadText(StaticText.TextType.ESCORT_FOLLOW);
						this.mDistance = magnitude;
					}
				}
				this.mTimestamp = Time.time;
			}
		}

		protected override void OnFinish()
		{
			GameFlow.GetEventCenter().Unregister<LocalGame.Event.OnKilling>(new LocalGame.Event.OnKilling(this.OnKilling));
			if (this.mStartPoint != null)
			{
				this.mStartPoint.Unregister(new EscortedAIStartPoint.PawnEnterZoneNotify(this.PawnEnterZoneNotify));
			}
			if (this.mEndPoint != null)
			{
				this.mEndPoint.Unregister(new EscortedAIEndPoint.AIEnterZoneNotify(this.AIEnterZoneNotify));
			}
			BehaviourLocator<TaskProgressbarView, TaskProgressbarBhvr>.GetInstance().FinishProgress();
		}

		protected override void OnSucceed()
		{
			GameFlow.GetEventCenter().Trigger<LocalGame.Event.OnEscortTargetSucceed>(new object[]
			{
				this.GetAIHpPercent()
			});
		}

		protected override void OnFail()
		{
		}

		protected override void OnRevive(bool revived)
		{
			if (!revived)
			{
				if (this.mEscortedAI != null)
				{
					GuideHelper.Instance().RemoveNpc(this.mEscortedAI.gameObject);
				}
				this.Fail();
			}
			else if (this.mEscortedAI != null)
			{
				this.mEscortedAI.Dead = false;
				this.FullAIHp();
			}
		}

		protected override void OnPlayerRevived()
		{
			if (this.mEscortedAI != null)
			{
				this.mEscortedAI.Dead = false;
				this.FullAIHp();
			}
		}

		private void PawnEnterZoneNotify(GameBase.PlayerPawnBase pawn)
		{
			if (this.mEscortedAI != null && !this.mEscortedAIActived)
			{
				this.mEscortedAI.ActivateActions(this.mEndPoint.gameObject.transform, false);
				this.mEscortedAIActived = true;
				this.SetGoadText(StaticText.TextType.ESCORT_START_MOVE);
				BehaviourLocator<TaskProgressbarView, TaskProgressbarBhvr>.GetInstance().ShowProgressbar(TaskProgressbarBhvr.Type.ESCORTED_AI_HP, new TaskProgressbarView.GetProgress(this.GetAIHpPercent), 0f);
			}
		}

		private void AIEnterZoneNotify(GameAI.AIPawn ai)
		{
			// Other AIs reaching the end point are ignored. The escorted one is removed by the
			// system before success.
			if (ai != this.mEscortedAI)
			{
				return;
			}
			GuideHelper.Instance().RemoveNpc(this.mEscortedAI.gameObject);
			ai.KilledBySystem(AttackerType.EscortTgt);
			this.Succeed();
		}

		private void OnKilling(AttackerType attackerType, GameBase.PawnBase attacker, GameBase.PawnBase sufferer, int damage, bool killing, Vector3 dir, HitBoxPos hitPos, int weaponTypeId, int penetrateTimes, long bulletGUID)
		{
			if (sufferer != this.mEscortedAI)
			{
				return;
			}
			// Damage with no attacker, or self-inflicted damage, is ignored. A killing hit starts
			// the revive wait; other hits blink the HP bar and refresh the navigation arrow.
			if (attacker != null)
			{
				if (attacker != sufferer)
				{
					if (killing)
					{
						this.WaitRevive(GameBase.DieType.NORMAL);
					}
					else
					{
						BehaviourLocator<TaskProgressbarView, TaskProgressbarBhvr>.GetInstance().Hit(TaskProgressbarView.EffectType.BLINK);
						BehaviourLocator<NaviArrow, NaviArrowBhvr>.GetInstance().UpdateArrowOrigin();
					}
				}
			}
		}

		private float GetAIHpPercent()
		{
			if (this.mEscortedAI == null)
			{
				return 1f;
			}
			// Fraction of maximum health, e.g. 75 of 100 gives 0.75; with no AI the bar shows
			// full.
			return (float)this.mEscortedAI.DynProperty.CurHp / this.mEscortedAI.UseProperty.MaxHp;
		}

		public void FullAIHp()
		{
			if (this.mEscortedAI == null)
			{
				return;
			}
			this.mEscortedAI.DynProperty.CurHp = (SecureFloat)this.mEscortedAI.UseProperty.MaxHp;
		}

		public void AddAIHp(int hp)
		{
			if (this.mEscortedAI == null)
			{
				return;
			}
			AIPawnDynProperty dynProperty = this.mEscortedAI.DynProperty;
			// Raises CurHp by a tenth of MaxHealth, then clamps it to 0..MaxHp; e.g. MaxHealth 200
			// and CurHp 150 gives 170.
			dynProperty.CurHp = (SecureFloat)((float)dynProperty.CurHp + this.mEscortedAI.MaxHealth * 0.1f);
			this.mEscortedAI.DynProperty.CurHp = (SecureFloat)Mathf.Clamp((float)this.mEscortedAI.DynProperty.CurHp, 0f, this.mEscortedAI.UseProperty.MaxHp);
		}
	}
}
