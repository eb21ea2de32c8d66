/*
 * Follows the grenade step's flow: pause time, open the grenade explainer, and on OK make the prop
 * view opaque and try to select the grenade. Time then resumes and the machine moves to the
 * grenade-fire step, either once the item is used or at once if selection failed.
 */
using System;
using GameAnalytics;
using Gameplay;
using UISystem;
using UnityEngine;

namespace GameBase
{
	public class UsePropTrainState : TrainState
	{
		public UsePropTrainState()
		{
		}

		public override void Into()
		{
			TimeSource.Pause();
			BehaviourLocator<TrainingFuncView, TrainingFuncBhvr>.GetInstance().OpenWin(TrainingFuncView.FuncType.UseGrenade, OnClickOK);
		}

		public void OnClickOK()
		{
			AnalyticsTools.TriggerGuideStep(GuideStep.Boom, GuideSubStep.a);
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
			AnalyticsTools.TriggerGuideStep(GuideStep.Boom, GuideSubStep.b);
			TimeSource.Resume();
			GotoState(ETrainState.WaitGrenadeFire);
		}

		public override void Exit()
		{
			base.Exit();
			// On Exit, UseConfigItem is called with the cannon bullet instead of the grenade. The
			// prop view is not switched back to translucent.
			BehaviourLocator<PropView, PropBhvr>.GetInstance().UseConfigItem(false, ItemType.NormalCannonBullet);
			InjeceFinishEvent();
		}

		public override void OnUninit()
		{
			TimeSource.Resume();
		}
	}
}
