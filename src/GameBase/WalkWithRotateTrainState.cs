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

		/// <summary>
		/// The guide view itself is opened first if it is closed, and then the move hint is shown
		/// on it.
		/// </summary>
		public override void Into()
		{
			base.Into();
			if (!BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetTaskProgressBar().IsOpen())
			{
				BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetTaskProgressBar().OpenWin();
			}
			BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetTaskProgressBar().OpenWin(TrainingGuideView.GuideType.MoveTips);
			TrainingRotateView trainingRotateView = BehaviourLocator<TrainingRotateView, TrainingRotateBhvr>.GetTaskProgressBar();
			if (trainingRotateView != null)
			{
				trainingRotateView.OpenWin();
				trainingRotateView.OpenRightBoard();
			}
		}

		public override void Exit()
		{
			base.Exit();
			// The analytics event fires on every exit, whether or not the step was completed.
			AnalyticsTools.TriggerGuideStep(GuideStep.WashToTheLeft, GuideSubStep.d);
			BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetTaskProgressBar().CloseGuide();
			TrainingRotateView trainingRotateView = BehaviourLocator<TrainingRotateView, TrainingRotateBhvr>.GetTaskProgressBar();
			if (trainingRotateView != null)
			{
				trainingRotateView.CloseWin();
			}
			InjeceFinishEvent();
		}
	}
}
