/*
 * Resets the camera root's rotation, turns off view control and shows the F2 guide, opening the
 * guide window first if it is closed. It also opens the walk view. Exit records the analytics
 * step, closes both windows and turns view back on when a controller exists; OnUninit only
 * restores view.
 */
using GameAnalytics;
using Gameplay;
using UISystem;
using UnityEngine;

namespace GameBase
{
	public class WalkFrobitRotateTrainState : TrainState
	{
		public WalkFrobitRotateTrainState()
		{
		}

		public override void Into()
		{
			base.Into();
			// A fixed angle, so each entry starts from the same camera rotation whatever the
			// player left.
			Cameras.CachedCameraRootTransform.localEulerAngles = new Vector3(-0.54f, 0f, 0f);
			PlayerController.EnableView = false;
			if (!BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance().IsOpen())
			{
				BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance().OpenWin();
			}
			BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance().OpenWin(TrainingGuideView.GuideType.F2);
			TrainingWalkView trainingWalkView = BehaviourLocator<TrainingWalkView, TrainingWalkBhvr>.GetInstance();
			if (trainingWalkView != null)
			{
				trainingWalkView.OpenWin();
			}
		}

		public override void Exit()
		{
			base.Exit();
			AnalyticsTools.TriggerGuideStep(GuideStep.TrainWash, GuideSubStep.a);
			BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance().CloseGuide();
			TrainingWalkView trainingWalkView = BehaviourLocator<TrainingWalkView, TrainingWalkBhvr>.GetInstance();
			if (trainingWalkView != null)
			{
				trainingWalkView.CloseWin();
			}
			if (PlayerController.TheController != null)
			{
				PlayerController.EnableView = true;
			}
			InjeceFinishEvent();
		}

		public override void OnUninit()
		{
			if (PlayerController.TheController != null)
			{
				PlayerController.EnableView = true;
			}
		}
	}
}
