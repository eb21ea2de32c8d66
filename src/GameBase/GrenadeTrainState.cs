/*
 * Pauses time and opens the grenade explainer. Its OK button makes the prop view opaque and tries
 * to select the grenade. If selection succeeds, using the item calls UseProp; if it fails, UseProp
 * runs directly. UseProp resumes time and moves to the boom-fire tip step.
 */
using System;
using GameAnalytics;
using Gameplay;
using UISystem;
using UnityEngine;

namespace GameBase
{
	public class GrenadeTrainState : TrainState
	{
		public GrenadeTrainState()
		{
		}

		public override void Into()
		{
			TimeSource.Pause();
			BehaviourLocator<TrainingFuncView, TrainingFuncBhvr>.GetInstance().OpenWin(TrainingFuncView.FuncType.UseGrenade, OnClickOK);
		}

		public void OnClickOK()
		{
			AnalyticsTools.TriggerGuideStep(GuideStep.KaBoom, GuideSubStep.a);
			Type[] types = new Type[] { typeof(PropView) };
			UIManager.Opaque(types);
			mMachine.RemoveTranWin(types);
			if (BehaviourLocator<PropView, PropBhvr>.GetInstance().UseConfigItem(false, ItemType.Grenade))
			{
				BehaviourLocator<PropView, PropBhvr>.GetInstance().UseItem(UseProp);
				return;
			}
			Debug.LogError("使用手雷");
			UseProp();
		}

		public void UseProp()
		{
			AnalyticsTools.TriggerGuideStep(GuideStep.KaBoom, GuideSubStep.b);
			TimeSource.Resume();
			GotoState(ETrainState.WaitTipBoomFire);
		}

		public override void Exit()
		{
			base.Exit();
			// Calls UseConfigItem(false, Grenade) again and returns the prop view to translucent,
			// reversing what OnClickOK changed.
			BehaviourLocator<PropView, PropBhvr>.GetInstance().UseConfigItem(false, ItemType.Grenade);
			Type[] types = new Type[] { typeof(PropView) };
			UIManager.Trans(types);
			mMachine.AddTranWin(types);
			InjeceFinishEvent();
		}

		public override void OnUninit()
		{
			TimeSource.Resume();
		}
	}
}
