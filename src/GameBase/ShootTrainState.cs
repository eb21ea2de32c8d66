/*
 * Registers for the main character's first shot and opens the K guide plus the rotate view's right
 * board and window. It also turns auto aim and movement off and applies a time scale from
 * constant-table entries. The first shot only unregisters and closes the guide; the state stays
 * until the machine leaves it. Exit reverses every change and applies a second constant-table time
 * scale.
 */
using Gameplay;
using LocalGame.Event;
using UISystem;

namespace GameBase
{
	public class ShootTrainState : TrainState
	{
		public ShootTrainState()
		{
		}

		public override void Into()
		{
			base.Into();
			GameFlow.GetEventSystem().Register<OnMainCharStartFire>(new OnMainCharStartFire(OnWeaponFire));
			TrainingGuideView trainingGuideView = BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance();
			if (trainingGuideView != null)
			{
				trainingGuideView.OpenWin(TrainingGuideView.GuideType.K);
			}
			TrainingRotateView trainingRotateView = BehaviourLocator<TrainingRotateView, TrainingRotateBhvr>.GetInstance();
			if (trainingRotateView != null)
			{
				trainingRotateView.OpenRightBoard();
				trainingRotateView.OpenWin();
			}
			PlayerController.EnableAutoAim = false;
			TimeSource.SetTimeScale(ConstantTable.GetFloat(61291), (TimeSource.ScaledTimeType)ConstantTable.GetInt(61295), ConstantTable.GetFloat(61299), ConstantTable.GetFloat(61303), ConstantTable.GetFloat(61307), ConstantTable.GetInt(61311) != 0);
			PlayerController.EnableMove = false;
		}

		public override void Exit()
		{
			base.Exit();
			// This covers leaving the state before any shot was fired. After a shot, OnWeaponFire
			// has already removed the handler.
			GameFlow.GetEventSystem().Unregister<OnMainCharStartFire>(new OnMainCharStartFire(OnWeaponFire));
			TrainingGuideView trainingGuideView = BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance();
			if (trainingGuideView != null)
			{
				trainingGuideView.CloseGuide();
			}
			TrainingRotateView trainingRotateView = BehaviourLocator<TrainingRotateView, TrainingRotateBhvr>.GetInstance();
			if (trainingRotateView != null)
			{
				trainingRotateView.CloseWin();
			}
			PlayerController.EnableAutoAim = true;
			TimeSource.SetTimeScale(ConstantTable.GetFloat(61323), (TimeSource.ScaledTimeType)ConstantTable.GetInt(61327), ConstantTable.GetFloat(61331), ConstantTable.GetFloat(61335), ConstantTable.GetFloat(61339), ConstantTable.GetInt(61343) != 0);
			PlayerController.EnableMove = true;
			InjeceFinishEvent();
		}

		/// <summary>
		/// Only the guide text is dropped here. The rotate view stays open and no state change
		/// happens.
		/// </summary>
		public void OnWeaponFire(int weaponId)
		{
			GameFlow.GetEventSystem().Unregister<OnMainCharStartFire>(new OnMainCharStartFire(OnWeaponFire));
			TrainingGuideView trainingGuideView = BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance();
			if (trainingGuideView != null)
			{
				trainingGuideView.CloseGuide();
			}
		}
	}
}
