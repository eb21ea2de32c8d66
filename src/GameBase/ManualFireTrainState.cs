/*
 * Entering applies a time scale read from constant-table entries, frees movement and shows the L
 * guide. Each Tick checks whether the weapon is aiming at a pawn. The first time it is, view and
 * movement lock, the guide closes, the FR fire guide opens and auto-attack turns on. When that
 * fire guide later closes, Tick records the step and moves to the auto-fire step. Exit and
 * OnUninit reset view and movement and apply other time-scale constant sets.
 */
using GameAnalytics;
using Gameplay;
using UISystem;

namespace GameBase
{
	public class ManualFireTrainState : TrainState
	{
		public bool FireGuidWinActive;

		public ManualFireTrainState()
		{
		}

		public override void Into()
		{
			base.Into();
			TimeSource.SetTimeScale(ConstantTable.GetFloat(61663), (TimeSource.ScaledTimeType)ConstantTable.GetInt(61667), ConstantTable.GetFloat(61671), ConstantTable.GetFloat(61675), ConstantTable.GetFloat(61679), ConstantTable.GetInt(61683) != 0);
			PlayerController.EnableMove = true;
			// The plain OpenWin is called only when the guide window is closed. The typed call
			// after it then selects the L guide.
			if (!BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance().IsOpen())
			{
				BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance().OpenWin();
			}
			BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance().OpenWin(TrainingGuideView.GuideType.L);
		}

		public override void Tick()
		{
			if (PlayerController.TheController.Viewer.Weapon.GetAimingTarget() is PawnBase)
			{
				if (PlayerController.TheController != null)
				{
					PlayerController.EnableView = false;
					PlayerController.EnableMove = false;
				}
				BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance().CloseGuide();
				if (!FireGuidWinActive)
				{
					BehaviourLocator<FireGuideWindow, FireGuidBhvr>.GetInstance().SetGuideType(FireGuideWindow.GuideType.FR);
					BehaviourLocator<FireGuideWindow, FireGuidBhvr>.GetInstance().OpenWin();
					CrosshairState.Instance.isAutoAttack = true;
				}
				// Stays true across ticks, so aiming at a pawn again does not reopen the fire
				// guide. It also gates the close check below.
				FireGuidWinActive = true;
			}
			if (FireGuidWinActive && !BehaviourLocator<FireGuideWindow, FireGuidBhvr>.GetInstance().IsOpen())
			{
				AnalyticsTools.TriggerGuideStep(GuideStep.LeftShootHalf, GuideSubStep.a);
				FireGuidWinActive = false;
				GotoState(ETrainState.WaitAutoFire);
			}
		}

		public override void Exit()
		{
			base.Exit();
			if (PlayerController.TheController != null)
			{
				PlayerController.EnableView = true;
				PlayerController.EnableMove = false;
			}
			TimeSource.SetTimeScale(ConstantTable.GetFloat(61739), (TimeSource.ScaledTimeType)ConstantTable.GetInt(61743), ConstantTable.GetFloat(61747), ConstantTable.GetFloat(61751), ConstantTable.GetFloat(61755), ConstantTable.GetInt(61759) != 0);
			InjeceFinishEvent();
		}

		public override void OnUninit()
		{
			if (PlayerController.TheController != null)
			{
				PlayerController.EnableView = true;
				PlayerController.EnableMove = false;
				TimeSource.SetTimeScale(ConstantTable.GetFloat(61771), (TimeSource.ScaledTimeType)ConstantTable.GetInt(61775), ConstantTable.GetFloat(61779), ConstantTable.GetFloat(61783), ConstantTable.GetFloat(61787), ConstantTable.GetInt(61791) != 0);
			}
		}
	}
}
