/*
 * Drives the startup update flow as a chain of static steps. Each step starts an asynchronous
 * logic object and continues in that object's completion handler: load the global and version
 * configs, check the client version, load the expansion package, install on the first run of a
 * version, then check for updates and apply them. All state is static, so only one flow runs per
 * process, and the State setter reports each step to the progress callback. Callbacks are
 * registered through the Set methods; FinishWorking ends the flow and drops them all.
 */
namespace GameUpdate
{
    using GameAnalytics;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class UpdateController
    {
        private static int mCurValue;
        private static int mMaxValue;
        /// <summary>
        /// Indexed by ErrorType. Slot Conn (0) fires when config or expansion loading fails; slot
        /// PromptStorage (2) fires on low disk space or a failed install or update. ELimit equals
        /// the array length, so it is not a slot.
        /// </summary>
        public static Action[] mErrorCallback = new Action[3];
        private static UpdateState mState = UpdateState.NotStart;
        private static OnStateProcessChange mStateProgressCallback;
        private static Action<int> mCheckFinishCallback;
        private static Action<UpdateParam> mVerErrorCallback;
        public static string UpdateVerDirName = string.Empty;

        /// <summary>
        /// Called only from FinishWorking, so callbacks stay registered after any error.
        /// </summary>
        private static void ClearAllCallback()
        {
            mStateProgressCallback = null;
            mCheckFinishCallback = null;
            for (int i = 0; i < mErrorCallback.Length; i++)
            {
                mErrorCallback[i] = null;
            }
            mVerErrorCallback = null;
        }

        /// <summary>
        /// A stored FirstStartGame value that differs from the running version string, including a
        /// missing key read as empty, starts the install path. Installing also needs the reported
        /// disk space to reach InstallSize; if it does not, the PromptStorage callback fires and
        /// the flow stops. When the values match, the install is skipped and the update check
        /// starts directly.
        /// </summary>
        private static void CheckInstall()
        {
            if (PlayerPrefs.GetString("FirstStartGame", string.Empty) != ClientDef.ClientVersion.VerString)
            {
                if (FenbeRio.FenbeRio.Instance.GetAvailableDiskSpace() < UpdateConstant.InstallSize)
                {
                    if (mErrorCallback[2] != null)
                    {
                        mErrorCallback[2]();
                    }
                }
                else
                {
                    State = UpdateState.Installing;
                    InstallLogic.Start(new InstallLogic.OnInstallLogicFinish(UpdateController.OnInstallFinished));
                }
            }
            else
            {
                CheckUpdate();
            }
        }

        /// <summary>
        /// Runs apart from the StartWorking chain. With UpdateMode NONE it answers false at once;
        /// otherwise the flag from CheckNewResLogic is passed to the callback unchanged.
        /// </summary>
        public static void CheckNewRes(Action<bool> callback)
        {
            if (ClientDef.UpdateMode == UpdateMode.NONE)
            {
                if (callback != null)
                {
                    callback(false);
                }
            }
            else
            {
                CheckNewResLogic.Start(new Action<bool>(delegate (bool shouldQuit) {
                    callback(shouldQuit);
                }));
            }
        }

        /// <summary>
        /// Looks up the limits for the client's channel and falls back to the entry under channel
        /// id -1 when that channel has none. With no entry at all, the version check passes.
        /// </summary>
        private static void CheckNewVersion()
        {
            State = UpdateState.CheckingNewVersion;
            LimitVersion ver = VersionConfig.Instance.GetMinVersionByChannelId((int) ClientDef.ChannelType);
            if (ver == null)
            {
                ver = VersionConfig.Instance.GetMinVersionByChannelId(-1);
            }
            if (ver != null)
            {
                if (!string.IsNullOrEmpty(ver.MinVersion) && (ClientDef.ClientVersion.Compare(ver.MinVersion) < 0))
                {
                    if (mVerErrorCallback != null)
                    {
                        UpdateParam param2 = new UpdateParam();
                        param2.IsForce = true;
                        param2.Url = ver.Url;
                        param2.Desc = ver.ForceDesc;
                        param2.IsBlock = false;
                        mVerErrorCallback(param2);
                    }
                    // Both prompt branches return without loading the expansion package, so the
                    // flow waits in CheckingNewVersion until LoadExpansionPackage is called from
                    // outside. If no version callback is set, it waits silently.
                    return;
                }
                // Tested only after the MinVersion check passes, so a client below both limits
                // gets the forced prompt, whose IsBlock is always false.
                if (!string.IsNullOrEmpty(ver.RecVer) && (ClientDef.ClientVersion.Compare(ver.RecVer) < 0))
                {
                    if (mVerErrorCallback != null)
                    {
                        UpdateParam param3 = new UpdateParam();
                        param3.IsForce = false;
                        param3.Url = ver.Url;
                        param3.Desc = ver.RecDesc;
                        param3.IsBlock = ver.IsBlock;
                        mVerErrorCallback(param3);
                    }
                    return;
                }
            }
            LoadExpansionPackage();
        }

        private static void CheckUpdate()
        {
            State = UpdateState.Checking;
            UpdateLogic.StartCheck(new Action<int>(UpdateController.OnCheckFinished));
        }

        /// <summary>
        /// Never reached from inside the controller: OnCheckFinished hands the size to the check
        /// callback, and this method then starts the download.
        /// </summary>
        public static void ConfigmUpdate()
        {
            State = UpdateState.Updating;
            UpdateLogic.StartUpdate(new Action<bool>(UpdateController.OnUpdateFinished));
        }

        /// <summary>
        /// Finish is set before the callbacks are cleared, so the progress callback still receives
        /// the Finish state.
        /// </summary>
        private static void FinishWorking()
        {
            State = UpdateState.Finish;
            ClearAllCallback();
        }

        private static void OnGlobalAndVersionLoaded(bool success)
        {
            if (success)
            {
                CheckNewVersion();
            }
            else if (mErrorCallback[0] != null)
            {
                mErrorCallback[0]();
            }
        }

        private static void OnExpansionPackageLoaded(bool success)
        {
            if (success)
            {
                AnalyticsTools.TriggerSimpleEvent(SimpleEvent.AfterResLoading);
                CheckInstall();
            }
            else if (mErrorCallback[0] != null)
            {
                mErrorCallback[0]();
            }
        }

        private static void OnInstallFinished(bool success)
        {
            if (success)
            {
                CheckUpdate();
            }
            else if (mErrorCallback[2] != null)
            {
                mErrorCallback[2]();
            }
        }

        /// <summary>
        /// A size of 0 ends the flow with no update step. Any other size goes to the check
        /// callback; with none registered, the flow stays in Checking.
        /// </summary>
        private static void OnCheckFinished(int size)
        {
            if (size == 0)
            {
                FinishWorking();
            }
            else if (mCheckFinishCallback != null)
            {
                mCheckFinishCallback(size);
            }
        }

        private static void OnUpdateFinished(bool success)
        {
            if (success)
            {
                FinishWorking();
            }
            else if (mErrorCallback[2] != null)
            {
                mErrorCallback[2]();
            }
        }

        /// <summary>
        /// Public, so after a version prompt the flow can continue from this step.
        /// </summary>
        public static void LoadExpansionPackage()
        {
            State = UpdateState.LoadingExtensionPackage;
            LoadExpansionPackageLogic.Start(new LoadExpansionPackageLogic.OnLoadExpansionPackageFinish(UpdateController.OnExpansionPackageLoaded));
        }

        private static void LoadGlobalAndVersion()
        {
            State = UpdateState.LoadingGlobalAndVersion;
            LoadGlobalAndVersionLogic.Start(new LoadGlobalAndVersionLogic.OnLoadGlobalAndVersionFinish(UpdateController.OnGlobalAndVersionLoaded));
        }

        public static void SetCheckFinishCallback(Action<int> OnCheckFinish)
        {
            mCheckFinishCallback = OnCheckFinish;
        }

        /// <summary>
        /// An out-of-range type, ELimit included, is ignored rather than throwing.
        /// </summary>
        public static void SetErrorCallback(Action errorCallback, ErrorType errorType)
        {
            int index = (int) errorType;
            if ((index >= 0) && (index < mErrorCallback.Length))
            {
                mErrorCallback[index] = errorCallback;
            }
        }

        public static void SetStateProcessCallback(OnStateProcessChange callback)
        {
            mStateProgressCallback = callback;
        }

        public static void SetVerErrorCallback(Action<UpdateParam> errorCallback)
        {
            mVerErrorCallback = errorCallback;
        }

        /// <summary>
        /// With UpdateMode NONE, no remote configs are fetched. The global config is read from the
        /// package and the flow finishes, skipping the version, expansion, install and update
        /// steps.
        /// </summary>
        public static void StartWorking()
        {
            if (ClientDef.UpdateMode == UpdateMode.NONE)
            {
                GlobalConfig.Instance.LoadFromPackage(delegate {
                    FinishWorking();
                });
            }
            else
            {
                LoadGlobalAndVersion();
            }
        }

        public static void Tick()
        {
            ProxyDownloader.Tick();
        }

        /// <summary>
        /// Reports the fraction cur/max together with the current state and the raw counts; for
        /// example, cur 30 and max 120 give 0.25. A max of 0 reports 1 instead of dividing by zero.
        /// </summary>
        public static void UpdateProgress(int cur, int max)
        {
            mCurValue = cur;
            mMaxValue = max;
            if (mStateProgressCallback != null)
            {
                float curValue;
                if (mMaxValue == 0)
                {
                    curValue = 1f;
                }
                else
                {
                    curValue = mCurValue / ((float) mMaxValue);
                }
                mStateProgressCallback(mState, curValue, mCurValue, mMaxValue);
            }
        }

        public static UpdateState State
        {
            get => 
                mState;
            // Each assignment calls UpdateProgress(0, 0), so listeners get one report per step
            // change, with fraction 1 and both counts 0.
            private set
            {
                mState = value;
                UpdateProgress(0, 0);
            }
        }

        public enum ErrorType
        {
            Conn,
            EClientVersionError,
            PromptStorage,
            ELimit
        }

        /// <summary>
        /// Built by CheckNewVersion: IsForce is true for the minimum-version prompt and false for
        /// the recommended one, and Url and Desc come from the LimitVersion entry.
        /// </summary>
        public class UpdateParam
        {
            public string Desc;
            public bool IsBlock;
            public bool IsForce;
            public string Url;
        }

        public delegate void OnStateProcessChange(UpdateController.UpdateState state, float param0, int param1, int param2);

        /// <summary>
        /// The controller's own methods set only the values from NotStart through Finish.
        /// </summary>
        public enum UpdateState
        {
            NotStart,
            LoadingGlobalAndVersion,
            CheckingNewVersion,
            LoadingExtensionPackage,
            Installing,
            Checking,
            Updating,
            Finish,
            ExpansionDownload,
            ExpansionComplete,
            fileDischarger,
            fileDischargerComplete
        }
    }
}
