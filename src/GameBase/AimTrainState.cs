/*
 * Pauses time when entered and shows a guide arrow on the weapon button, then waits for the player
 * to start aiming. The first aim start hides the arrow, shows the aim guide, resumes time and
 * starts listening for the main character firing. That shot moves the machine to the touch-move
 * step.
 */
using System;
using Gameplay;
using LocalGame.Event;
using UISystem;

namespace GameBase
{
	public class AimTrainState : TrainState
	{
		/// <summary>
		/// True from Into until the first aim start, so any later aim-start callbacks do nothing.
		/// </summary>
		private bool mWaitingAim;

		public AimTrainState()
		{
		}

		public override void Into()
		{
			base.Into();
			Type[] types = new Type[] { typeof(WeaponBtnWindow) };
			UIManager.Opaque(types);
			mMachine.RemoveTranWin(types);
			TimeSource.Pause();
			BehaviourLocator<WeaponBtnWindow, WeaponBtnBhvr>.GetInstance().GetRoot().GuideArrowNormal.SetActive(true);
			mWaitingAim = true;
			BehaviourLocator<WeaponBtnWindow, WeaponBtnBhvr>.GetInstance().AddAimActionStartListener(TriggerAim);
		}

		public void TriggerAim()
		{
			if (!mWaitingAim)
			{
				return;
			}
			mWaitingAim = false;
			BehaviourLocator<WeaponBtnWindow, WeaponBtnBhvr>.GetInstance().GetRoot().GuideArrowNormal.SetActive(false);
			BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance().OpenWin(TrainingGuideView.GuideType.Aim);
			TimeSource.Resume();
			// Listening for fire starts only here, so a shot fired before aiming cannot skip the
			// aim guide.
			GameFlow.GetEventSystem().Register<OnMainCharStartFire>(new OnMainCharStartFire(OnWeaponFire));
		}

		private void OnWeaponFire(int weaponId)
		{
			GotoState(ETrainState.WaitTouchMove);
		}

		public override void Exit()
		{
			base.Exit();
			mWaitingAim = false;
			GameFlow.GetEventSystem().Unregister<OnMainCharStartFire>(new OnMainCharStartFire(OnWeaponFire));
			BehaviourLocator<TrainingGuideView, TrainingGuideBhvr>.GetInstance().CloseGuide();
			InjeceFinishEvent();
		}
	}
}
