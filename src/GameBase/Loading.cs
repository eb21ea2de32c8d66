/*
 * Boots the game from its first scene. Awake stores the instance, reports load start with progress
 * 0 and loads each available language into Localization once. Start waits half a second, seeds
 * Random, and initialises the network dispatcher, the session service and UIManager. StartGame
 * then hands the 2D and 3D UI roots to UIManager and shows loading progress.
 */
namespace GameBase
{
    using Gameplay;
    using ResManage;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UISystem;
    using UnityEngine;

    public class Loading : MonoBehaviour
    {
        private static Loading mInstance;
        public GameObject GameUIRoot2D;
        public GameObject GameUIRoot3D;
        private List<string> tmpLocalLoadList;

        public static Loading Instance
        {
            get
            {
                return mInstance;
            }
        }

        public void Awake()
        {
            mInstance = this;
            LoadingProgressType type = LoadingProgressType.LoadStarted;
            EventCenter eventCenter = GameFlow.GetEventCenter();
            object[] objArgs = new object[] { type, 0f };
            eventCenter.Trigger<LocalGame.Event.OnLoadingProgressChanage>(objArgs);
            // Languages load only when none are set yet and a text container exists. An empty or
            // missing list logs an error and leaves the flag unset, so a later Awake tries again.
            if (!Localization.localizationHasBeenSet && (TextManager.Instance.LocalTextContainer != null))
            {
                if ((TextManager.Instance.LocalTextContainer.Languages == null) || (TextManager.Instance.LocalTextContainer.Languages.Count == 0))
                {
                    UnityEngine.Debug.LogError("NO LANGUAGE AV");
                }
                else
                {
                    for (int i = 0; i < TextManager.Instance.LocalTextContainer.Languages.Count; i++)
                    {
                        Localization.Load(TextManager.Instance.LocalTextContainer.Languages[i]);
                    }
                    Localization.localizationHasBeenSet = true;
                }
            }
        }

        public IEnumerator Start()
        {
            yield return new WaitForSeconds(0.5f);
            // The cast keeps only the low 32 bits of the tick count.
            UnityEngine.Random.seed = (int) DateTime.Now.Ticks;
            NetworkDispatcher.GetInstance().Init();
            SessionService.GetInstance().Init();
            UIManager.Init();
            this.StartGame();
        }

        public void StartGame()
        {
            UIManager.InitBehaviorsByScene(this.GameUIRoot2D, this.GameUIRoot3D);
            GameFlow.ShowLoadingProgress();
        }
    }
}
