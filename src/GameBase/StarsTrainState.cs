/*
 * Freezes time and opens the GetWinRep function window. Closing that window moves to the use-prop
 * step, and Exit resumes time.
 */
using Gameplay;
using UISystem;

namespace GameBase
{
	public class StarsTrainState : TrainState
	{
		public StarsTrainState()
		{
		}

		public override void Into()
		{
			base.Into();
			TimeSource.Freeze();
			TrainingFuncView trainingFuncView = BehaviourLocator<TrainingFuncView, TrainingFuncBhvr>.GetInstance();
			if (trainingFuncView != null)
			{
				trainingFuncView.OpenWin(TrainingFuncView.FuncType.GetWinRep, OnWindowHide);
			}
		}

		public override void Exit()
		{
			base.Exit();
			TimeSource.Resume();
			InjeceFinishEvent();
		}

		private void OnWindowHide()
		{
			GotoState(ETrainState.WaitUseProp);
		}
	}
}
