/*
 * Turns on crosshair auto-attack and frees movement and view while the F guide is shown. Exit
 * records the analytics step, closes the guide, locks movement and view again and turns
 * auto-attack off. OnUninit does the same lock-down and auto-attack reset when the state is torn
 * down without a normal Exit.
 */
using System.Collections.Generic;
using GameAnalytics;
using Gameplay;
using UISystem;

namespace GameBase
{
	public class AutoFireTrainState : TrainState
	{
		public AutoFireTrainState()
		{
		}

		public override void Into()
		{
			CrosshairState.Instance.isAutoAttack = true;
			// The enable flags are changed only when a player controller exists, here and in Exit
			// and OnUninit.
			if (PlayerController.TheController != null)
			{
				PlayerController.EnableMove = true;
				PlayerController.EnableView = true;
			}
			BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance().OpenWin(TrainingGuideView.GuideType.F);
			base.Into();
			// When the auto/manual switch panel is showing, it is made opaque, removed from the
			// machine's translucent windows and forced into manual mode.
			if (BehaviourLocator<SwitchAutoManualPanel, SwitchAutoManualBhvr>.GetInstance().isActive)
			{
				List<System.Type> list = new List<System.Type>();
				list.Add(typeof(SwitchAutoManualPanel));
				UIManager.Opaque(list.ToArray());
				mMachine.RemoveTranWin(list.ToArray());
			}
			if (BehaviourLocator<SwitchAutoManualPanel, SwitchAutoManualBhvr>.GetInstance().isActive)
			{
				BehaviourLocator<SwitchAutoManualPanel, SwitchAutoManualBhvr>.GetInstance().ForceManual();
			}
		}

		public override void Exit()
		{
			base.Exit();
			AnalyticsTools.TriggerGuideStep(GuideStep.RightShoot, GuideSubStep.b);
			BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance().CloseGuide();
			if (PlayerController.TheController != null)
			{
				PlayerController.EnableMove = false;
				PlayerController.EnableView = false;
			}
			CrosshairState.Instance.isAutoAttack = false;
			InjeceFinishEvent();
		}

		public override void OnUninit()
		{
			if (PlayerController.TheController != null)
			{
				PlayerController.EnableMove = false;
				PlayerController.EnableView = false;
				CrosshairState.Instance.isAutoAttack = false;
			}
		}
	}
}
