/*
 * Opens a guide and finds the Destroyable under a fixed scene path, registering OnRepaired on it.
 * It then hides that object while enabling every collider beneath it. On repair, and only while
 * mWorking is set, the object is added back to the shown set. The guide closes if it shows the
 * default guide type, and the machine moves to the scope-star step.
 */
using Gameplay;
using LocalGame.Event;
using UISystem;
using UnityEngine;

namespace GameBase
{
	public class ObstacleTrainState : TrainState
	{
		/// <summary>
		/// Read from one constant-table flag on Into and overwritten from another on Exit.
		/// OnRepaired does nothing while it is false.
		/// </summary>
		private bool mWorking;

		private Destroyable mObj;

		public ObstacleTrainState()
		{
		}

		public override void Into()
		{
			base.Into();
			mWorking = ConstantTable.GetInt(61351) != 0;
			TrainingGuideView trainingGuideView = BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance();
			if (trainingGuideView != null)
			{
				trainingGuideView.OpenWin(TrainingGuideView.GuideType.Fuck2);
			}
			GameObject gameObject = GameObject.Find("sceneroot/Station/Destroyable");
			if (gameObject != null)
			{
				mObj = gameObject.GetComponentInChildren<Destroyable>();
				if (mObj != null)
				{
					mObj.SetRepairedCallback(OnRepaired);
				}
			}
			OnWindowHide();
		}

		public override void Exit()
		{
			base.Exit();
			mWorking = ConstantTable.GetInt(61359) != 0;
			if (mObj != null)
			{
				// Clearing the callback stops a repair after Exit from reaching this state.
				mObj.SetRepairedCallback(null);
			}
			InjeceFinishEvent();
		}

		private void OnWindowHide()
		{
			if (mObj != null)
			{
				GuideHelper.Get().HideGameObject(mObj.gameObject, true);
				Collider[] componentsInChildren = mObj.GetComponentsInChildren<Collider>();
				for (int i = 0; i < componentsInChildren.Length; i++)
				{
					Collider collider = componentsInChildren[i];
					if (collider != null)
					{
						collider.enabled = true;
					}
				}
			}
		}

		private void OnRepaired()
		{
			if (mWorking)
			{
				if (mObj != null)
				{
					GuideHelper.Get().AddShowGo(mObj.gameObject);
				}
				TrainingGuideView trainingGuideView = BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance();
				if (trainingGuideView != null && trainingGuideView.GetGuideType() == default(TrainingGuideView.GuideType))
				{
					trainingGuideView.CloseGuide();
				}
				GotoState(ETrainState.WaitDestroScopeStarFinish);
			}
		}
	}
}
