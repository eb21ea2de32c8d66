/*
 * Reach-an-area objective: OnStart finds the TargetArea whose Id matches the configured area id,
 * marks it for the guide and subscribes to its entries. The main character entering the area
 * succeeds, and OnFinish removes the marker and the subscription.
 */
using System;
using Gameplay;
using UnityEngine;

namespace GamePlayTarget
{
	public class GotoTarget : BaseTarget
	{
		private int mStartMessageId;

		private int mAreaId;

		private TargetArea mArea;

		protected override void LoadStaticData(CSVTable targetT)
		{
			base.LoadStaticData(targetT);
			this.mStartMessageId = CastUtil.ParseInt(targetT[this.mTargetId][104], 0);
			this.mAreaId = CastUtil.ParseInt(targetT[this.mTargetId][109], 0);
		}

		protected override void OnStart()
		{
			if (this.mStartMessageId > 0)
			{
				GameMessage.ReceiveMessage(this.mStartMessageId, new object[0]);
			}
			TargetArea[] array = UnityEngine.Object.FindObjectsOfType(typeof(TargetArea)) as TargetArea[];
			for (int i = 0; i < array.Length; i++)
			{
				TargetArea targetArea = array[i];
				if (targetArea.Id == this.mAreaId)
				{
					this.mArea = targetArea;
					// The first matching area wins if several share the id.
					break;
				}
			}
			if (this.mArea != null)
			{
				GuideHelper.Instance().AddNpc(this.mArea.gameObject, false);
				this.mArea.Register(new TargetArea.PawnEnterZoneNotify(this.PawnEnterZoneNotify));
			}
			else
			{
				// Without a matching area nothing reports an entry, so this target cannot succeed
				// through a zone.
				Debug.LogError("Can't find TargetArea by id: " + this.mAreaId);
			}
			this.SetGoadText(StaticText.TextType.GOTO_AREA);
		}

		protected override void OnFinish()
		{
			if (this.mArea != null)
			{
				GuideHelper.Instance().RemoveNpc(this.mArea.gameObject);
				this.mArea.Unregister(new TargetArea.PawnEnterZoneNotify(this.PawnEnterZoneNotify));
			}
		}

		protected override void OnSucceed()
		{
		}

		protected override void OnFail()
		{
		}

		private void PawnEnterZoneNotify(GameBase.PlayerPawnBase pawn)
		{
			// Only the main character counts; other player pawns entering the area are ignored.
			if (pawn != null && pawn.IsMainChar())
			{
				this.Succeed();
			}
		}
	}
}
