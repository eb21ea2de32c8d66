/*
 * Runs a patch check or update as a chain of downloads through ProxyDownloader, with all progress
 * kept in shared static fields. StartCheck or StartUpdate resets those fields and requests the
 * first file, and every completed download comes back to OnDownloadFinish, which routes it by
 * download type to a handler that may queue more downloads. In check mode the chain adds up the
 * bytes that would need fetching and reports that total once through the check callback. In update
 * mode the list handlers queue changed and missing assets. When the downloader reports everything
 * finished, the buffered list and hash files are saved and the update callback fires. Because the
 * state is static, a new start call discards the counters and buffers of any earlier run.
 */
namespace GameUpdate
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;

    public class UpdateLogic
    {
        /// <summary>
        /// Holds copies of downloaded list and hash files until they are saved, indexed by the
        /// integer value of their EDownloadType. They are written out and cleared only after all
        /// downloads finish in update mode.
        /// </summary>
        private static byte[][] mConfBuffer = new byte[7][];
        /// <summary>
        /// Called with the total bytes to download, or 0 on failure, and cleared after the call.
        /// </summary>
        private static Action<int> mCheckCallback;
        /// <summary>
        /// Bytes received so far for UPDATE_FILE downloads; it is compared with mNeedDownloadSize
        /// for progress.
        /// </summary>
        private static int mCurDownloadSize;
        /// <summary>
        /// Selects which callback the error paths and the list handlers report to.
        /// </summary>
        private static bool mIsCheck;
        /// <summary>
        /// Counts list-file requests still pending, and progress is shown only at zero so the
        /// needed total is final. For example, StartUpdate sets it to 1 and the list handler lowers
        /// it back to 0.
        /// </summary>
        private static int mListFileCount;
        /// <summary>
        /// Sum of the sizes returned by the diff and missing-file calculations across every list
        /// processed in this run.
        /// </summary>
        private static int mNeedDownloadSize;
        private static Action<bool> mUpdateCallback;

        public static void StartCheck(Action<int> callback)
        {
            mIsCheck = true;
            mCheckCallback = callback;
            mCurDownloadSize = 0;
            mNeedDownloadSize = 0;
            mListFileCount = 0;
            // Clearing the buffers keeps list bytes from a previous run from being saved by this
            // one.
            for (int i = 0; i < mConfBuffer.Length; i++)
            {
                mConfBuffer[i] = null;
            }
            // Check mode begins with the select-update file, whose text names the version
            // directory. It uses DETECT so that list handlers only add up sizes and do not queue
            // asset downloads.
            DownloadFile(EDownloadType.SELECT_UPDATE_FILE, EProcessType.DETECT, UpdateConstant.SelectUpdateFileName);
        }

        public static void StartUpdate(Action<bool> callback)
        {
            mIsCheck = false;
            mUpdateCallback = callback;
            mCurDownloadSize = 0;
            mNeedDownloadSize = 0;
            mListFileCount = 0;
            for (int i = 0; i < mConfBuffer.Length; i++)
            {
                mConfBuffer[i] = null;
            }
            // Update mode goes straight to the global list with PHOTOCOPY, so the list handlers
            // queue asset downloads and buffer list bytes for saving.
            DownloadFile(EDownloadType.GLOBAL_FILE_LIST, EProcessType.PHOTOCOPY, "list.ini");
            // Marks the global list as pending, so progress stays silent until it has been
            // processed.
            mListFileCount++;
        }

        private static void CheckFinish(int size)
        {
            // Nulling the callback after the call means it fires at most once per StartCheck, even
            // if several paths reach here.
            if (mCheckCallback != null)
            {
                mCheckCallback(size);
                mCheckCallback = null;
            }
        }

        private static void DownloadFile(EDownloadType downloadType, EProcessType procType, string fileName)
        {
            // ECopy requests resolve to a packaged-asset URL and every other process type goes to
            // the remote URL. Either way the result comes back to OnDownloadFinish.
            if (procType == EProcessType.ECopy)
            {
                string url = UpdateFileUtil.CalcPackageAssetFileURL(fileName, downloadType);
                ProxyDownloader.AddDownloadRequest(url, fileName, downloadType, procType, new Action<DownloadItem>(UpdateLogic.OnDownloadFinish));
            }
            else
            {
                ProxyDownloader.AddDownloadRequest(UpdateFileUtil.CalcRemoteUrl(fileName, downloadType), fileName, downloadType, procType, new Action<DownloadItem>(UpdateLogic.OnDownloadFinish));
            }
        }

        private static void OnDownloadFinish(DownloadItem param)
        {
            // Any failed download ends the whole run: a check reports 0 bytes and an update
            // reports false.
            if (ProxyDownloader.HandelDownError(param))
            {
                if (mIsCheck)
                {
                    CheckFinish(0);
                }
                else
                {
                    UpdateFinish(false);
                }
            }
            else
            {
                if (param.DownloadType == EDownloadType.SELECT_UPDATE_FILE)
                {
                    UpdateLogic_SelectUpdateFile(param);
                }
                else if ((param.DownloadType == EDownloadType.GLOBAL_HASH) || (param.DownloadType == EDownloadType.VERSION_HASH))
                {
                    // The list type for each hash type is taken as the enum value one below it.
                    // The save loop further down uses the same pairing through mConfBuffer
                    // indexes.
                    UpateLogic_ListHash(param, "hash.ini", "list.ini", param.DownloadType - 1);
                }
                else if ((param.DownloadType == EDownloadType.GLOBAL_FILE_LIST) || (param.DownloadType == EDownloadType.VERSION_FILE_LIST))
                {
                    UpdateLogic_ListFile(param, "hash.ini");
                }
                else if (param.DownloadType == EDownloadType.UPDATE_FILE)
                {
                    UpdateLogic_File(param);
                }
                ProxyDownloader.ReleaseDownloadItem(param);
                // Only update mode saves, and only once the downloader has no requests left,
                // whatever type the last item was.
                if (!mIsCheck && ProxyDownloader.IsAllFinish())
                {
                    foreach (EDownloadType type in new EDownloadType[] { EDownloadType.GLOBAL_FILE_LIST, EDownloadType.GLOBAL_HASH, EDownloadType.VERSION_FILE_LIST, EDownloadType.VERSION_HASH })
                    {
                        string relPath = UpdateFileUtil.CalcRelPathByDownloadType(type);
                        if (mConfBuffer[(int)type] != null)
                        {
                            UpdateFileUtil.SaveLocalConfigFile(mConfBuffer[(int)type], relPath);
                            if ((type == EDownloadType.GLOBAL_HASH) || (type == EDownloadType.VERSION_HASH))
                            {
                                // For a hash type, the buffer one index lower holds its list file.
                                // The SHA1 of that list is compared with the hash text, and the
                                // PlayerPrefs entry named after the list type is set to 1 on a
                                // match and 0 otherwise; UpateLogic_ListHash reads that entry.
                                string str3 = FenbeRio.FenbeRio.Instance.ComputeSHA1HashByBytes(mConfBuffer[((int)type) - 1]);
                                if (str3.CompareTo(Encoding.UTF8.GetString(mConfBuffer[(int)type])) != 0)
                                {
                                    PlayerPrefs.SetInt(((EDownloadType)(((int)type) - 1)).ToString(), 0);
                                }
                                else
                                {
                                    PlayerPrefs.SetInt(((EDownloadType)(((int)type) - 1)).ToString(), 1);
                                }
                            }
                            // Clearing the buffer after saving stops a later finish from writing
                            // the same file again.
                            mConfBuffer[(int)type] = null;
                        }
                    }
                    UpdateFinish(true);
                }
            }
        }

        private static void UpdateFinish(bool success)
        {
            if (mUpdateCallback != null)
            {
                mUpdateCallback(success);
                mUpdateCallback = null;
            }
        }

        private static void UpdateLogic_File(DownloadItem param)
        {
            // WWW downloads arrive in memory and are saved here under the item's key. Other
            // downloads add only their FileSize to the running total.
            if (ProxyDownloader.IsDownloadItemUseWWW(param))
            {
                mCurDownloadSize += param.WWW.bytes.Length;
                UpdateFileUtil.SaveLocalAssetFile(param.WWW.bytes, param.Key);
            }
            else
            {
                mCurDownloadSize += (int)param.downloader.FileSize;
            }
            if (mListFileCount == 0)
            {
                UpdateController.UpdateProgress(mCurDownloadSize, mNeedDownloadSize);
            }
        }

        private static void UpdateLogic_ListFile(DownloadItem param, string listFileName)
        {
            string relPath = UpdateFileUtil.CalcRelPathByDownloadType(param.DownloadType);
            int totalsize = 0;
            byte[] curfile = UpdateFileUtil.LoadLocalConfigFile(relPath);
            // Compares the downloaded list with the locally saved one and returns the names that
            // differ, with their combined size through totalsize.
            List<string> list = UpdateUtil.CalcDiffFileList(param.WWW.bytes, UpdateFileUtil.LoadLocalConfigFile(relPath), out totalsize);
            mNeedDownloadSize += totalsize;
            // Only PHOTOCOPY queues the asset downloads; DETECT just accumulates the size.
            if (param.ProcType == EProcessType.PHOTOCOPY)
            {
                foreach (string str2 in list)
                {
                    DownloadFile(EDownloadType.UPDATE_FILE, EProcessType.DETECT, str2);
                }
            }
            // The missing-file scan runs only when a local list already exists, and the diff list
            // is passed in along with it.
            if (curfile != null)
            {
                List<string> list2 = UpdateUtil.CalcMissingFileList(param.WWW.bytes, out totalsize, list);
                mNeedDownloadSize += totalsize;
                if (param.ProcType == EProcessType.PHOTOCOPY)
                {
                    foreach (string str3 in list2)
                    {
                        DownloadFile(EDownloadType.UPDATE_FILE, EProcessType.DETECT, str3);
                    }
                }
            }
            mListFileCount--;
            if (param.ProcType == EProcessType.PHOTOCOPY)
            {
                // Copying keeps the list bytes available after OnDownloadFinish releases the item.
                mConfBuffer[(int)param.DownloadType] = new byte[param.WWW.bytes.Length];
                Array.Copy(param.WWW.bytes, mConfBuffer[(int)param.DownloadType], param.WWW.bytes.Length);
            }
            // In SELF mode the global list chains to the version list, and a check reports only
            // after the version list. In CYCLE mode a check reports after the global list alone.
            if (ClientDef.UpdateMode == UpdateMode.SELF)
            {
                if (param.DownloadType == EDownloadType.GLOBAL_FILE_LIST)
                {
                    DownloadFile(EDownloadType.VERSION_FILE_LIST, param.ProcType, "list.ini");
                }
                else if (mIsCheck && (param.DownloadType == EDownloadType.VERSION_FILE_LIST))
                {
                    CheckFinish(mNeedDownloadSize);
                }
            }
            else if ((ClientDef.UpdateMode == UpdateMode.CYCLE) && (mIsCheck && (param.DownloadType == EDownloadType.GLOBAL_FILE_LIST)))
            {
                CheckFinish(mNeedDownloadSize);
            }
        }

        private static void UpdateLogic_SelectUpdateFile(DownloadItem param)
        {
            // The whole text of the file becomes the version directory name, and empty text aborts
            // the run.
            UpdateController.UpdateVerDirName = param.WWW.text;
            if (string.IsNullOrEmpty(UpdateController.UpdateVerDirName))
            {
                Debug.LogError("Update ini is error!");
                ProxyDownloader.ClearDownload(param);
                if (mIsCheck)
                {
                    CheckFinish(0);
                }
                else
                {
                    UpdateFinish(false);
                }
            }
            else
            {
                // The global list request keeps this item's process type, so a check stays in
                // DETECT.
                DownloadFile(EDownloadType.GLOBAL_FILE_LIST, param.ProcType, "list.ini");
                mListFileCount++;
            }
        }

        private static void UpateLogic_ListHash(DownloadItem param, string hashFileName, string listFileName, EDownloadType fileListType)
        {
            string localListHashValue = UpdateUtil.GetLocalListHashValue(param.DownloadType);
            // In PHOTOCOPY mode a new or changed hash is buffered, so it is saved once all
            // downloads finish.
            if ((string.IsNullOrEmpty(localListHashValue) || (localListHashValue.CompareTo(param.WWW.text) != 0)) && (param.ProcType == EProcessType.PHOTOCOPY))
            {
                mConfBuffer[(int)param.DownloadType] = new byte[param.WWW.bytes.Length];
                Array.Copy(param.WWW.bytes, mConfBuffer[(int)param.DownloadType], param.WWW.bytes.Length);
            }
            if (!string.IsNullOrEmpty(localListHashValue) && (localListHashValue.CompareTo(param.WWW.text) == 0))
            {
                // When the hash is unchanged and a local list is present but its flag is not 1,
                // the local list is rescanned for missing files instead of being downloaded.
                // Otherwise the list itself is fetched again.
                if (UpdateUtil.IsLocalListFileExist(param.DownloadType) && (PlayerPrefs.GetInt(fileListType.ToString(), 0) != 1))
                {
                    int totalsize = 0;
                    List<string> list = UpdateUtil.CalcMissingFileList(UpdateFileUtil.LoadLocalConfigFile(UpdateFileUtil.CalcRelPathByDownloadType(fileListType)), out totalsize, null);
                    mNeedDownloadSize += totalsize;
                    if (param.ProcType == EProcessType.PHOTOCOPY)
                    {
                        foreach (string str2 in list)
                        {
                            if (!string.IsNullOrEmpty(str2))
                            {
                                DownloadFile(EDownloadType.UPDATE_FILE, param.ProcType, str2);
                            }
                        }
                    }
                    // This path replaces a list download, so it repeats the pending-count update
                    // and mode chaining from UpdateLogic_ListFile.
                    mListFileCount--;
                    if (ClientDef.UpdateMode == UpdateMode.SELF)
                    {
                        if (fileListType == EDownloadType.GLOBAL_FILE_LIST)
                        {
                            DownloadFile(EDownloadType.VERSION_FILE_LIST, param.ProcType, "list.ini");
                            mListFileCount++;
                        }
                        else if (mIsCheck && (fileListType == EDownloadType.VERSION_FILE_LIST))
                        {
                            CheckFinish(mNeedDownloadSize);
                        }
                    }
                    else if ((ClientDef.UpdateMode == UpdateMode.CYCLE) && (mIsCheck && (fileListType == EDownloadType.GLOBAL_FILE_LIST)))
                    {
                        CheckFinish(mNeedDownloadSize);
                    }
                }
                else
                {
                    DownloadFile(fileListType, param.ProcType, listFileName);
                }
            }
            else
            {
                // A changed or absent local hash means the list must be downloaded and diffed.
                DownloadFile(fileListType, param.ProcType, listFileName);
            }
        }
    }
}
