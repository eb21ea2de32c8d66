/*
 * Forces the sniping rifle into auto fire and the switch panel into manual. The rifle panel
 * becomes opaque with a guide arrow, and time stays paused until the aim button is pressed. The
 * first shot hides the arrow, unregisters and records the real time. More than one second later,
 * Tick pauses time and opens the rifle-switch explainer; its OK resumes time and moves to the
 * grenade step. The analytics steps depend on the newbie guide's current step.
 */
using System;
using GameAnalytics;
using Gameplay;
using LocalGame.Event;
using UISystem;

namespace GameBase
{
	public class UseSnipingRifleTrainState : TrainState
	{
		private float mTimeStamp;

		public UseSnipingRifleTrainState()
		{
		}

		/// <summary>
		/// mTimeStamp starts at float.MaxValue, which keeps Tick polling until a shot replaces it with the real
		/// time.
		/// </summary>
		public override void Into()
		{
			base.Into();
			mTimeStamp = float.MaxValue;
			ConfigData.Instance.ForceSetSnipingRifleAutoFire();
			BehaviourLocator<SwitchAutoManualPanel, SwitchAutoManualBhvr>.GetInstance().ForceManual();
			Type[] types = new Type[] { typeof(SnipingRiflePanel) };
			UIManager.Opaque(types);
			mMachine.RemoveTranWin(types);
			BehaviourLocator<SnipingRiflePanel, SnipingRifleBtnBhvr>.GetInstance().GetRoot().GuideArrowSnipingRifle.SetActive(true);
			BehaviourLocator<SnipingRiflePanel, SnipingRifleBtnBhvr>.GetInstance().SetCallback(OnAimBtnPress);
			TimeSource.Pause();
			GameFlow.GetEventSystem().Register<OnMainCharStartFire>(new OnMainCharStartFire(OnWeaponFire));
		}

		private void OnAimBtnPress()
		{
			// Step 18 records LeftSnipe d, and any other step below 21 records LeftSnipe2 a. Step
			// 21 or above records nothing, but time still resumes.
			if (NewbieGuide.Instance.CurStep == 18)
			{
				AnalyticsTools.TriggerGuideStep(GuideStep.LeftSnipe, GuideSubStep.d);
			}
			else if (NewbieGuide.Instance.CurStep < 21)
			{
				AnalyticsTools.TriggerGuideStep(GuideStep.LeftSnipe2, GuideSubStep.a);
			}
			TimeSource.Resume();
		}

		public override void Exit()
		{
			base.Exit();
			BehaviourLocator<SnipingRiflePanel, SnipingRifleBtnBhvr>.GetInstance().GetRoot().GuideArrowSnipingRifle.SetActive(false);
			GameFlow.GetEventSystem().Unregister<OnMainCharStartFire>(new OnMainCharStartFire(OnWeaponFire));
			InjeceFinishEvent();
		}

		private void OnWeaponFire(int weaponId)
		{
			BehaviourLocator<SnipingRiflePanel, SnipingRifleBtnBhvr>.GetInstance().GetRoot().GuideArrowSnipingRifle.SetActive(false);
			GameFlow.GetEventSystem().Unregister<OnMainCharStartFire>(new OnMainCharStartFire(OnWeaponFire));
			mTimeStamp = TimeSource.GetTime(true);
		}

		private void OnClickOK()
		{
			// Step 20 records LeftSnipe2 d, and any other step below 21 records LeftSnipe3 a.
			if (NewbieGuide.Instance.CurStep == 20)
			{
				AnalyticsTools.TriggerGuideStep(GuideStep.LeftSnipe2, GuideSubStep.d);
			}
			else if (NewbieGuide.Instance.CurStep < 21)
			{
				AnalyticsTools.TriggerGuideStep(GuideStep.LeftSnipe3, GuideSubStep.a);
			}
			TimeSource.Resume();
			GotoState(ETrainState.WaitUseGrenade);
		}

		public override void Tick()
		{
			// A value of 0 marks the explainer as already opened, so Tick stops checking. For
			// example, a shot at 10.0 s opens the window on the first tick after 11.0 s.
			if (!(mTimeStamp <= 0f))
			{
				float realtimeSinceStartup = TimeSource.GetTime(true);
				if (realtimeSinceStartup - mTimeStamp > 1f)
				{
					mTimeStamp = 0f;
					TimeSource.Pause();
					BehaviourLocator<TrainingFuncView, TrainingFuncBhvr>.GetInstance().OpenWin(TrainingFuncView.FuncType.SnipingRifleSwitch, OnClickOK);
				}
			}
		}
	}
}
