/*
 * Locks movement, shows an arrow on the weapon selector and waits for the main character to change
 * weapon. Only a switch to a primary weapon pauses time and opens the weapon-change explainer.
 * Closing the explainer calls TrainOver, which resumes time, unregisters, restores movement and
 * moves to the sniping rifle step.
 */
using System;
using CSVData;
using GameAnalytics;
using Gameplay;
using LocalGame.Event;
using UISystem;

namespace GameBase
{
	public class ChangeWeaponTrainState : TrainState
	{
		public ChangeWeaponTrainState()
		{
		}

		public override void Into()
		{
			base.Into();
			if (BehaviourLocator<WeaponSelect, WeaponBhvr>.GetInstance().IsActive())
			{
				Type[] types = new Type[] { typeof(WeaponSelect) };
				UIManager.Opaque(types);
				mMachine.RemoveTranWin(types);
			}
			PlayerController.EnableMove = false;
			BehaviourLocator<WeaponSelect, WeaponBhvr>.GetInstance().GetRoot().GuideArrow.SetActive(true);
			GameFlow.GetEventSystem().Register<OnMainCharChangedWeapon>(new OnMainCharChangedWeapon(ChangeWeapon));
		}

		/// <summary>
		/// A change to an item that is not a primary weapon is ignored, and the listener stays
		/// registered so the player can try again.
		/// </summary>
		public void ChangeWeapon(int itemId)
		{
			if (ItemBaseCsv.Instance.GetItemData((uint)itemId).IsPrimaryWeapon())
			{
				AnalyticsTools.TriggerGuideStep(GuideStep.MoveLeft, GuideSubStep.a);
				TimeSource.Pause();
				BehaviourLocator<WeaponSelect, WeaponBhvr>.GetInstance().GetRoot().GuideArrow.SetActive(false);
				BehaviourLocator<TrainingFuncView, TrainingFuncBhvr>.GetInstance().OpenWin(TrainingFuncView.FuncType.WeaponChange, TrainOver);
			}
		}

		public void TrainOver()
		{
			AnalyticsTools.TriggerGuideStep(GuideStep.MoveLeft, GuideSubStep.b);
			TimeSource.Resume();
			GameFlow.GetEventSystem().Unregister<OnMainCharChangedWeapon>(new OnMainCharChangedWeapon(ChangeWeapon));
			PlayerController.EnableMove = true;
			GotoState(ETrainState.WaitUseSnipingRifle);
		}

		public override void Exit()
		{
			base.Exit();
			InjeceFinishEvent();
		}

		/// <summary>
		/// Resumes time and restores movement in case teardown happens while the explainer has time
		/// paused.
		/// </summary>
		public override void OnUninit()
		{
			TimeSource.Resume();
			PlayerController.EnableMove = true;
		}
	}
}
