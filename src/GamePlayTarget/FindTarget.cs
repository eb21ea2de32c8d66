/*
 * Runs a search objective: a random subset of the scene's FindableObjects is activated, and the
 * player must find them all. OnStart picks up to the configured count, and each find reported
 * through OnObjectFind raises the counter and updates the goal text. OnTick succeeds once the
 * counter reaches the target; otherwise it feeds the navigation indicator a proximity value from
 * CalcDistancePercent.
 */
using GameBase;
using Gameplay;
using System;
using System.Collections.Generic;
using UISystem;
using UnityEngine;

namespace GamePlayTarget
{
	public class FindTarget : BaseTarget
	{
		private int mStartMessageId;

		private int mFindableObjectsCount;

		private FindableObject[] mResList;

		private int mMaxFindCnt;

		private List<FindableObject> mFindObjList;

		/// <summary>
		/// Starts at -1 because OnStart calls OnObjectFind(null) once, bringing it to 0 and setting
		/// the start text.
		/// </summary>
		private int mCurFindCnt = -1;

		private FindableObject mLastObj;

		private float mLastTimestamp;

		protected override void LoadStaticData(CSVTable targetT)
		{
			base.LoadStaticData(targetT);
			this.mStartMessageId = CastUtil.ParseInt(targetT[this.mTargetId][104], 0);
			this.mFindableObjectsCount = CastUtil.ParseInt(targetT[this.mTargetId][109], 0);
		}

		protected override void OnStart()
		{
			if (this.mStartMessageId > 0)
			{
				GameMessage.ReceiveMessage(this.mStartMessageId, new object[0]);
			}
			this.mResList = (UnityEngine.Object.FindObjectsOfType(typeof(FindableObject)) as FindableObject[]);
			// Never asks for more objects than the scene has; e.g. 5 configured with 3 in the
			// scene gives 3.
			this.mMaxFindCnt = Mathf.Min(this.mFindableObjectsCount, this.mResList.Length);
			this.OnObjectFind(null);
			this.mFindObjList = RandomUtil.RandomByCount<FindableObject>(this.mResList, this.mMaxFindCnt);
			using (List<FindableObject>.Enumerator enumerator = this.mFindObjList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					FindableObject current = enumerator.Current;
					current.Active(new FindableObject.FindNofity(this.OnObjectFind));
				}
			}
			this.mLastObj = null;
			if (BehaviourLocator<NaviIndicator, NaviIndicatorBhvr>.GetInstance() != null)
			{
				BehaviourLocator<NaviIndicator, NaviIndicatorBhvr>.GetInstance().ShowIndicator();
			}
		}

		protected override void OnTick()
		{
			if (this.mCurFindCnt >= this.mMaxFindCnt)
			{
				// With zero objects to find, this branch never succeeds and the indicator keeps
				// updating.
				if (this.mMaxFindCnt > 0)
				{
					if (BehaviourLocator<NaviIndicator, NaviIndicatorBhvr>.GetInstance() != null)
					{
						BehaviourLocator<NaviIndicator, NaviIndicatorBhvr>.GetInstance().HideIndicator();
					}
					this.Succeed();
					return;
				}
			}
			float percent = this.CalcDistancePercent();
			if (BehaviourLocator<NaviIndicator, NaviIndicatorBhvr>.GetInstance() != null)
			{
				BehaviourLocator<NaviIndicator, NaviIndicatorBhvr>.GetInstance().UpdatePercent(percent);
			}
		}

		protected override void OnFinish()
		{
			this.mResList = null;
			this.mFindObjList = null;
			this.mLastObj = null;
			if (BehaviourLocator<NaviIndicator, NaviIndicatorBhvr>.GetInstance() != null)
			{
				BehaviourLocator<NaviIndicator, NaviIndicatorBhvr>.GetInstance().HideIndicator();
			}
		}

		protected override void OnSucceed()
		{
		}

		protected override void OnFail()
		{
		}

		private void OnObjectFind(FindableObject obj)
		{
			this.mCurFindCnt++;
			if (this.mCurFindCnt == 0)
			{
				this.SetGoadText(StaticText.TextType.FIND_OBJECTS_START);
			}
			else
			{
				int num = this.mMaxFindCnt - this.mCurFindCnt;
				// A remaining count above two shows the remain text, and exactly one shows the
				// last text; e.g. one find out of 5 leaves 4, which shows the remain text.
				if (num > 2)
				{
					this.SetGoadText(StaticText.TextType.FIND_OBJECTS_REMAIN);
				}
				else if (num == 1)
				{
					this.SetGoadText(StaticText.TextType.FIND_OBJECTS_LAST);
				}
			}
		}

		private float CalcDistancePercent()
		{
			PlayerPawnBase mainChar = Shortcut.GetMainChar();
			if (mainChar == null)
			{
				return 1f;
			}
			Vector3 position = mainChar.Position;
			FindableObject findableObject = null;
			// The nearest object is cached for three seconds while it stays active, which saves a
			// scan every tick.
			if (this.mLastObj != null && Time.time < this.mLastTimestamp + 3f && this.mLastObj.IsActive)
			{
				findableObject = this.mLastObj;
			}
			else
			{
				float num = 3.40282347E+38f;
				using (List<FindableObject>.Enumerator enumerator = this.mFindObjList.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						FindableObject current = enumerator.Current;
						if (current.IsActive)
						{
							Vector3 rhs = current.CenterPos - position;
							float sqrMagnitude = rhs.sqrMagnitude;
							// Picks the closest active object by squared 3D distance.
							if (findableObject == null || sqrMagnitude < num)
							{
								findableObject = current;
								num = sqrMagnitude;
							}
						}
					}
				}
				this.mLastObj = findableObject;
				this.mLastTimestamp = Time.time;
			}
			if (findableObject == null)
			{
				return 1f;
			}
			Vector3 rhs2 = findableObject.CenterPos - position;
			// The proximity value ignores height.
			rhs2.y = 0f;
			float magnitude = rhs2.magnitude;
			// Maps horizontal distance to 1 at 5 units or less, falling linearly to 0 at 20 or
			// more; e.g. 12.5 gives 1 - 0.5 = 0.5.
			float result = 1f - Mathf.Clamp01((magnitude - 5f) / 15f);
			return result;
		}
	}
}
