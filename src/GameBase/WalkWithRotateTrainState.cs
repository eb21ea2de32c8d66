/*
 * Shows the MoveTips guide, opening the guide window first when it is closed, and opens the rotate
 * view with its right board. Exit records the analytics step and closes the guide and the rotate
 * view.
 */
using GameAnalytics;
using Gameplay;
using UISystem;

namespace GameBase
{
	public class WalkWithRotateTrainState : TrainState
	{
		public WalkWithRotateTrainState()
		{
		}

		public override void Into()
		{
			base.Into();
			if (!BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance().IsOpen())
			{
				BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance().OpenWin();
			}
			BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance().OpenWin(TrainingGuideView.GuideType.MoveTips);
			TrainingRotateView trainingRotateView = BehaviourLocator<TrainingRotateView, TrainingRotateBhvr>.GetInstance();
			if (trainingRotateView != null)
			{
				trainingRotateView.OpenWin();
				trainingRotateView.OpenRightBoard();
			}
		}

		public override void Exit()
		{
			base.Exit();
			// The step is recorded on every Exit, whatever caused the machine to leave.
			AnalyticsTools.TriggerGuideStep(GuideStep.WashToTheLeft, GuideSubStep.d);
			BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance().CloseGuide();
			TrainingRotateView trainingRotateView = BehaviourLocator<TrainingRotateView, TrainingRotateBhvr>.GetInstance();
			if (trainingRotateView != null)
			{
				trainingRotateView.CloseWin();
			}
			InjeceFinishEvent();
		}
	}
}
