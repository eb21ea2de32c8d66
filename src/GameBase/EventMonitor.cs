/*
 * Persistent object that drives the game's global lifecycle. Awake starts the social, config,
 * quality-level and notification services. Update ticks the subsystems each frame in a fixed
 * order, beginning with GameFlow.UpdateBegin. OnDestroy shuts down IAP, social and the SDK and
 * clears session data. Focus and pause events are forwarded to the session and the SDK.
 */
using Gameplay;
using ResManage;
using System;
using UISystem;
using UnityEngine;

namespace GameBase
{
	public class EventMonitor : MonoBehaviour, ObNPMemberBase
	{
		public void Awake()
		{
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			Social.Social.Instance.Init();
			ConfigData.Instance.Init();
			PlatformVisualLevel.SetQualityLevel();
			BelnoRaNotificationManager.Instance.Init();
		}

		public void OnDestroy()
		{
			IAP.IAP.Instance.Uninit();
			Social.Social.Instance.Unint();
			SDKManager.Unint();
			SessionManager.GetInstance().OnlyCleanData();
		}

		public void Update()
		{
			GameFlow.UpdateBegin();
			UIManager.Tick();
			Ticker.Tick();
			GameContext.UpdateUniTask();
			GameMessage.Tick();
			SessionManager.GetInstance().OnLateUpdate();
			SDKManager.Tick();
			IAP.IAP.Instance.Tick();
			GameUpdate.DownloadController.Instance.Update();
			GameUpdate.UpdateController.Tick();
			GameBase.Cameras.Tick();
		    NotificationUtil.Tick();
		}

		public void OnApplicationFocus(bool focus)
		{
			SessionManager.GetInstance().UpdateFocus(focus);
		}

		public void OnApplicationPause(bool pauseStatus)
		{
			SDKManager.ApplicationPause(pauseStatus);
			// Pausing during a battle opens the pause view, unless a reconnect, an announcement or
			// the loading window is already showing.
			bool flag = pauseStatus;
			if (flag)
			{
				bool flag2 = GameFlow.IsPlaying();
				if (flag2)
				{
					bool flag3 = TimeSource.IsReconnectOpened();
					if (!flag3)
					{
						bool flag4 = TimeSource.IsAnnouncementOpened();
						if (!flag4)
						{
							bool flag5 = BehaviourLocator<LoadingWindow, LoadingBhvr>.GetInstance().isActive;
							if (!flag5)
							{
								BehaviourLocator<PauseView, PauseBhvr>.GetInstance().OpenPatch();
							}
						}
					}
				}
			}
			else
			{
				// On resume, IAP resume handling runs only outside a battle.
				bool flag6 = !GameFlow.IsPlaying();
				if (flag6)
				{
					IAP.IAP.Instance.OnApplicationResume();
				}
			}
		}
	}
}
