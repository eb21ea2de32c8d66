/*
 * Waits for the main character to finish bringing up a weapon. A grenade freezes time, frees
 * movement and view, and opens the FR fire guide once. Any other weapon moves the machine to the
 * sniping rifle rotate step. Tick watches the fire guide: after it has been opened and then
 * closed, it records the step and moves to the auto-fire step. Exit unregisters, leaves view on
 * and movement off, and resumes time.
 */
using GameAnalytics;
using Gameplay;
using LocalGame.Event;
using UISystem;

namespace GameBase
{
	public class GrenadeFireTrainState : TrainState
	{
		/// <summary>
		/// Set when the fire guide is opened for a grenade. It stops a second bring-up from
		/// reopening the window and arms the close check in Tick.
		/// </summary>
		public bool FireGuidWinActive;

		public GrenadeFireTrainState()
		{
		}

		public override void Into()
		{
			base.Into();
			GameFlow.GetEventSystem().Register<OnMainCharBringUpWeaponFinish>(new OnMainCharBringUpWeaponFinish(OnWeaponBringUpFinish));
		}

		private void OnWeaponBringUpFinish(int weaponTypeId)
		{
			ItemType itemType = ItemTypeUtil.ParseItemType(weaponTypeId);
			if (itemType == ItemType.Grenade)
			{
				TimeSource.Freeze();
				PlayerController.EnableMove = true;
				PlayerController.EnableView = true;
				if (!FireGuidWinActive)
				{
					BehaviourLocator<FireGuideWindow, FireGuidBhvr>.GetInstance().SetGuideType(FireGuideWindow.GuideType.FR);
					BehaviourLocator<FireGuideWindow, FireGuidBhvr>.GetInstance().OpenWin();
				}
				FireGuidWinActive = true;
			}
			else
			{
				GotoState(ETrainState.WaitSnipingRifleRotate);
			}
		}

		public override void Tick()
		{
			if (FireGuidWinActive && !BehaviourLocator<FireGuideWindow, FireGuidBhvr>.GetInstance().IsOpen())
			{
				AnalyticsTools.TriggerGuideStep(GuideStep.LeftShootHalf, GuideSubStep.c);
				FireGuidWinActive = false;
				GotoState(ETrainState.WaitAutoFire);
			}
		}

		public override void Exit()
		{
			base.Exit();
			GameFlow.GetEventSystem().Unregister<OnMainCharBringUpWeaponFinish>(new OnMainCharBringUpWeaponFinish(OnWeaponBringUpFinish));
			if (PlayerController.TheController != null)
			{
				PlayerController.EnableView = true;
				PlayerController.EnableMove = false;
			}
			TimeSource.Resume();
			InjeceFinishEvent();
		}

		public override void OnUninit()
		{
			if (PlayerController.TheController != null)
			{
				PlayerController.EnableView = true;
				PlayerController.EnableMove = false;
				TimeSource.SetTimeScale(ConstantTable.GetFloat(61955), (TimeSource.ScaledTimeType)ConstantTable.GetInt(61959), ConstantTable.GetFloat(61963), ConstantTable.GetFloat(61967), ConstantTable.GetFloat(61971), ConstantTable.GetInt(61975) != 0);
			}
		}
	}
}
