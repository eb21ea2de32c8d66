/*
 * Loads levels one at a time and restores game state around each switch. LoadLevel resets timers,
 * raises OnMapLoadBegin and starts DelayLoadLevel. After a short wait that coroutine switches
 * atlases, then loads the scene through Application.LoadLevel for sync levels or the dynamic scene
 * loader otherwise. OnLevelWasLoaded finishes the switch: it selects the UI for the new level
 * type, raises OnMapLoadFinish, restores the camera culling mask on big maps and flags memory
 * cleanup, which the next Update performs. The object survives scene loads and is reached through
 * Instance.
 */
namespace GameBase
{
    using Gameplay;
    using ResKit;
    using System;
    using System.Collections;
    using UISystem;
    using UnityEngine;

    public class LevelLoader : MonoBehaviour
    {
        private static LevelLoader mInstance;
        /// <summary>
        /// Culling mask read from Camera.main in Start and written back to the main camera after
        /// each BigMap or VostokBigMap load; a value of 0 is not applied.
        /// </summary>
        private int mCullOffset;
        /// <summary>
        /// Set when a switch finishes and consumed by the next Update, which frees caches according
        /// to the new level type.
        /// </summary>
        private bool mFreeMemoryPending;
        /// <summary>
        /// Differs from InvalidLevel only between LoadLevel and the matching OnLevelWasLoaded.
        /// Because LevelInfo compares by name, a level with an empty name counts as no switch in
        /// progress.
        /// </summary>
        private LevelInfo mLevelToSwitch = LevelInfo.InvalidLevel;
        private LevelInfo mTargetLevel = LevelInfo.InvalidLevel;

        public static LevelLoader Instance
        {
            get
            {
                return mInstance;
            }
        }

        public LevelInfo LevelLoaded
        {
            get
            {
                return this.mTargetLevel;
            }
        }

        public void Awake()
        {
            mInstance = this;
            UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
        }

        private IEnumerator DelayLoadLevel(LevelInfo levelInfo)
        {
            yield return new WaitForSeconds(0.3f);
            // mTargetLevel changes only in this callback, just before the scene load starts, so
            // OnLevelWasLoaded sees the level being loaded.
            AtlasSwitcher.SwitchAtlasThen(levelInfo, delegate {
                this.mTargetLevel = levelInfo;
                if (levelInfo.IsSyncLevel())
                {
                    Application.LoadLevel(levelInfo.Name);
                }
                else
                {
                    ResKit.DynamicSceneLoader.LoadScene(ResKit.SceneType.World, levelInfo.Name);
                }
            });
        }

        private void DelayUnLoadLevel()
        {
            if (this.mTargetLevel.Type == LevelType.Login)
            {
                GameFlow.ResetLocalPlayer();
                UIManager.SwitchLogin();
            }
            else if (this.mTargetLevel.Type == LevelType.Hall)
            {
                UIManager.SwitchHall();
            }
            else if (this.mTargetLevel.Type == LevelType.BigMap)
            {
                UIManager.SwitchPVEDesktop();
            }
            else if (this.mTargetLevel.Type == LevelType.VostokBigMap)
            {
                GameFlow.InitVostokPlayer();
                UIManager.SwitchPVPDesktop();
            }
        }

        public void LoadLevel(LevelInfo levelInfo)
        {
            // A second request while a switch is in progress is logged and ignored, not queued.
            if (this.mLevelToSwitch != LevelInfo.InvalidLevel)
            {
                UnityEngine.Debug.LogError("Loading Another Level" + this.mLevelToSwitch);
            }
            else
            {
                GameFlow.UnloadAtlas();
                TimeSource.ResetAll();
                TimeSource.AddScaledTime("Loadlevel", TimeSource.ScaledTimeType.SmoothValue, "LoadLevel.", 1f, 0x3e8, false);
                EventCenter eventCenter = GameFlow.GetEventCenter();
                object[] objArgs = new object[] { levelInfo };
                eventCenter.Trigger<LocalGame.Event.OnMapLoadBegin>(objArgs);
                this.mLevelToSwitch = levelInfo;
                base.StartCoroutine(this.DelayLoadLevel(levelInfo));
            }
        }

        public void OnDestroy()
        {
            mInstance = null;
        }

        public void OnLevelWasLoaded(int levelIndex)
        {
            // Scene loads not started through LoadLevel leave mLevelToSwitch invalid and are
            // ignored here.
            if (this.mLevelToSwitch != LevelInfo.InvalidLevel)
            {
                this.mLevelToSwitch = LevelInfo.InvalidLevel;
                this.DelayUnLoadLevel();
                // For an UnKnow level, neither the UI switch above nor OnMapLoadFinish takes
                // effect.
                if (this.mTargetLevel.Type != LevelType.UnKnow)
                {
                    EventCenter eventCenter = GameFlow.GetEventCenter();
                    object[] objArgs = new object[] { this.mTargetLevel };
                    eventCenter.Trigger<LocalGame.Event.OnMapLoadFinish>(objArgs);
                }
                if ((this.mTargetLevel.Type == LevelType.BigMap) || (this.mTargetLevel.Type == LevelType.VostokBigMap))
                {
                    if (this.mCullOffset != 0)
                    {
                        Camera.main.cullingMask = this.mCullOffset;
                    }
                }
                ConfigData.Instance.OnChangeGraphicQuality();
                this.mFreeMemoryPending = true;
            }
        }

        public void Start()
        {
            this.mCullOffset = Camera.main.cullingMask;
        }

        public void Update()
        {
            this.FreeMemoryIfPending();
        }

        private void FreeMemoryIfPending()
        {
            if (this.mFreeMemoryPending)
            {
                this.mFreeMemoryPending = false;
                // Returning to Login or Hall releases audio, effects, unused and over-limit cached
                // objects, and notifies both unloaders. Big maps only drop unused cached objects
                // and notify ABContainer. GC.Collect runs before UnloadUnusedAssets so managed
                // references dropped by these releases no longer keep assets alive.
                if ((this.mTargetLevel.Type == LevelType.Login) || (this.mTargetLevel.Type == LevelType.Hall))
                {
                    SoundDatabase.ReleaseAudioBox();
                    EffectDatabase.ReleaseEffectBox();
                    ObjCache.FreeCache(ObjCache.FreeCacheType.RemoveUnUsed);
                    ObjCache.FreeCache(ObjCache.FreeCacheType.RemoveOverLimit);
                    ABContainer.NotifyUnload();
                    ResKit.DynamicSceneLoader.NotifyUnload();
                    GC.Collect();
                    Resources.UnloadUnusedAssets();
                }
                else if ((this.mTargetLevel.Type == LevelType.BigMap) || (this.mTargetLevel.Type == LevelType.VostokBigMap))
                {
                    ObjCache.FreeCache(ObjCache.FreeCacheType.RemoveUnUsed);
                    ABContainer.NotifyUnload();
                    GC.Collect();
                    Resources.UnloadUnusedAssets();
                }
            }
        }
    }
}
