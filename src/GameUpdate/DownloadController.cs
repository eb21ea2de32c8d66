/*
 * Downloads one file at a time with Unity's WWW, saves the finished bytes to the local asset
 * folder, and extracts a saved zip on a background thread. A caller starts a transfer with
 * DownloadFile and must then call Update every frame to finish it. GetProcess both reports
 * progress and restarts the request after an error. BeginUnzip hands an UnzipWork to a new thread,
 * which raises UnzipFinish on the shared Instance when it is done. The next Update on the main
 * thread turns that flag into the unzip callback.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Threading;
using UnityEngine;

namespace GameUpdate
{
    public class DownloadController
    {
        /// <summary>
        /// Receives a file name or URL and whether the step succeeded. Download failure passes
        /// false, while the download and unzip success paths pass true.
        /// </summary>
        public delegate void DownloadFinish(string fn, bool suc);
        /// <summary>
        /// Counts failed attempts that GetProcess tolerates. The counter must exceed this value, so
        /// the sixth consecutive error ends the download.
        /// </summary>
        private const int ReconnectCnt = 5;
        string logFile = Application.persistentDataPath + "/unzip.log";

        private WWW mWWW;
        /// <summary>
        /// Remembers which request has already been written to disk. mWWW stays set after
        /// completion, so without this check Update would save the same bytes again every frame.
        /// </summary>
        private WWW mSavedWWW;
        private DownloadFinish mCallback;
        private DownloadFinish mUnzipCallback;

        private Thread mUnzipThread;
        private string mCurUrl;
        /// <summary>
        /// Set to true by the worker thread and cleared by Update on the main thread; it is the
        /// only signal passed between the two.
        /// </summary>
        public bool UnzipFinish = false;
        private int mCurConnectCnt = 0;

        public DownloadController()
        {

        }

        /// <summary>
        /// Replaces any current request without stopping it. The callback fires once, from Update
        /// on success or from GetProcess after too many errors.
        /// </summary>
        public void DownloadFile(string url, DownloadFinish callback)
        {
            mWWW = new WWW(url);
            mCallback = callback;
            mCurUrl = url;
        }

        /// <summary>
        /// Must be polled for retries to happen. Each call that sees an error counts it and, until
        /// the limit is passed, restarts the same URL with a new WWW; Update on its own only logs
        /// the error.
        /// </summary>
        public float GetProcess()
        {
            if (mWWW == null)
                return 0.0f;

            if (!string.IsNullOrEmpty(mWWW.error))
            {
                Debug.LogError(string.Format("error:{0}!url:{1}", mWWW.error, mWWW.url));
                mCurConnectCnt++;
                if (mCurConnectCnt > ReconnectCnt)   //连接出错
                {
                    // The callback is taken and cleared before it is invoked, so it cannot fire
                    // twice even if it starts another download.
                    DownloadFinish cb = mCallback;
                    mCallback = null;
                    mWWW = null;
                    mCurConnectCnt = 0;
                    if (cb != null)
                        cb(mCurUrl, false);
                    return 0.0f;
                }
                // A retry reuses the URL of the failed request. The counter resets only on success
                // or after giving up.
                mWWW = new WWW(mWWW.url);
            }

            return mWWW.progress;
        }

        public void Update()
        {
            // Checked first, so an unzip completion is reported even when no download is active.
            if (UnzipFinish)
            {
                if (mUnzipCallback != null)
                {
                    // Reports mCurUrl, the last downloaded URL, rather than the zip passed to
                    // BeginUnzip, and always with true.
                    mUnzipCallback(mCurUrl, true);
                    mUnzipCallback = null;
                }

                UnzipFinish = false;
            }

            if (mWWW == null)
                return;

            if (!string.IsNullOrEmpty(mWWW.error))
            {
                Debug.LogError("MyProxy:Update:WWWError:+中断" + mWWW.error);
                return;
            }

            if (mWWW.isDone)
            {
                // Uses the last URL segment as the local name: a URL ending in /res/a.zip is saved
                // as a.zip, and the PlayerPrefs key uses the same name.
                string fn = mWWW.url.Substring(mWWW.url.LastIndexOf('/') + 1);
                string fullFileName = UpdateFileUtil.CalcLocalAssetFileFullPath(fn);
                if (mSavedWWW != mWWW)
                {
                    mSavedWWW = mWWW;
                    UpdateFileUtil.SaveLocalAssetFile(mWWW.bytes, fn);
                    PlayerPrefs.SetInt(fn, 1);

                    if (mCallback != null)
                    {
                        mCallback(mWWW.url, true);
						mCallback = null;
                    }

                    mCurConnectCnt = 0;
                }
            }
        }

		/// <summary>
		/// Must run on Instance, because the worker signals completion through
		/// DownloadController.Instance.UnzipFinish. The zip is looked up in the asset folder by its
		/// file name only.
		/// </summary>
		public void BeginUnzip(string fn, DownloadFinish callback)
		{

            work = new UnzipWork();
            string nfn = fn.Replace('\\', '/');
            // Keeps the leading slash, so res\pack.zip becomes /pack.zip. A name with no separator
            // makes LastIndexOf return -1, and Substring then throws.
            string rfn = nfn.Substring(nfn.LastIndexOf('/'));
            string fullFileName = UpdateFileUtil.CalcLocalAssetFileFullPath(rfn);
            work.TargetDir = UpdateFileUtil.CalcLocalAssetFileFullPath("");
            work.ZipFile = fullFileName;
            work.Password = string.Empty;
            // Files that already exist in the target folder are left untouched.
            work.OverWrite = false;
            mUnzipCallback = callback;
            mUnzipThread = new Thread(work.Do);
            mUnzipThread.Start();
            UnzipFinish = false;
		}

        /// <summary>
        /// Valid only after BeginUnzip has created work; before that, work is null and this call
        /// throws.
        /// </summary>
        public float GetCurUnzipProcess()
        {
            return work.GetProcess();
        }

        public class UnzipWork
        {
            /// <summary>
            /// Receives the extraction log lines; while it is null, writeLog drops every message.
            /// </summary>
            public StreamWriter sw;
            public string ZipFile
            {
                get;
                set;
            }
            public string TargetDir
            {
                get;
                set;
            }
            public string Password
            {
                get;
                set;
            }
            public bool OverWrite
            {
                get;
                set;
            }

            /// <summary>
            /// Progress counters: the compressed bytes of entries reached so far, and the length of
            /// the zip file.
            /// </summary>
            private long mCurSize = 0;
            private long mTotalSize = 0;

            public UnzipWork()
            {

            }

            private void writeLog(string msg)
            {
                if (sw != null)
                {
                    sw.WriteLine(msg);
                    sw.Flush();
                }
            }

            private void closeLog()
            {
                if (sw != null)
                    sw.Close();
            }

            /// <summary>
            /// Compares fully resolved paths by ordinal prefix. An entry such as ../x/a.txt that
            /// resolves outside TargetDir is rejected. The trailing separator that Do adds to
            /// TargetDir stops a sibling folder such as TargetDir2 from matching.
            /// </summary>
            private bool IsInsideTargetDir(string path)
            {
                string root = Path.GetFullPath(TargetDir);
                string full = Path.GetFullPath(path);
                return full.StartsWith(root, StringComparison.Ordinal);
            }

            public float GetProcess()
            {
                if (mTotalSize == 0)
                    return 0.0f;

                // Each entry's compressed size is counted when the entry is reached, before its
                // data is written. For example, 300 bytes of a 1200-byte zip gives 0.25.
                return mCurSize / (float)mTotalSize;
            }

            public void Do()
            {

                // An empty target falls back to the process working directory.
                if (TargetDir == string.Empty)
                {
                    TargetDir = Directory.GetCurrentDirectory();
                }
                // The trailing separator is needed both to join entry paths below and for the
                // prefix check in IsInsideTargetDir.
                if (!TargetDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    TargetDir += Path.DirectorySeparatorChar;
                }

                // If opening or reading fails, the exception ends this thread before UnzipFinish
                // is set, so no unzip callback is raised.
                FileStream fs = File.OpenRead(ZipFile);

                writeLog("==outpath==" + TargetDir);

                using (ZipInputStream s = new ZipInputStream(fs))
                {
                    writeLog("=to=");
                    // The progress total is the compressed file length, not the uncompressed size.
                    mTotalSize = fs.Length;
                    s.Password = Password;
                    ZipEntry theEntry;
                    while ((theEntry = s.GetNextEntry()) != null)
                    {
                        writeLog("=next=");
                        string directoryName = string.Empty;
                        string pathToZip = string.Empty;
                        pathToZip = theEntry.Name;
                        if (pathToZip != string.Empty)
                        {
                            // For the entry img/ui/a.png this gives img/ui plus a separator, and
                            // fileName is a.png. A top-level entry gives just a separator.
                            directoryName = Path.GetDirectoryName(pathToZip) + Path.DirectorySeparatorChar;
                        }

                        string fileName = Path.GetFileName(pathToZip);

                        mCurSize += theEntry.CompressedSize;
                        writeLog("==total==" + mCurSize);
                        directoryName = directoryName.Replace('/', Path.DirectorySeparatorChar);

                        if (!IsInsideTargetDir(TargetDir + directoryName + fileName))
                        {
                            writeLog("==skip==" + pathToZip);
                            continue;
                        }

                        DirectoryInfo di = Directory.CreateDirectory(TargetDir + directoryName);

                        // Entries with no file name are directory entries, and creating the folder
                        // above is all they need.
                        if (fileName != String.Empty)
                        {
                            writeLog("==total==" + mCurSize);
                            // An existing file is rewritten only when OverWrite is set. Skipped
                            // entries are not read, and GetNextEntry moves past their data.
                            if ((File.Exists(TargetDir + directoryName + fileName) && OverWrite) || !File.Exists(TargetDir + directoryName + fileName))
                            {
                                using (FileStream streamWriter = File.Create(TargetDir + directoryName + fileName))
                                {
                                    int size = 0;
                                    byte[] data = new byte[2048];
                                    while (true)
                                    {
                                        // Read returns 0 at the end of the current entry, not at
                                        // the end of the archive.
                                        size = s.Read(data, 0, data.Length);
                                        if (size > 0)
                                        {
                                            streamWriter.Write(data, 0, size);
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    streamWriter.Close();
                                }
                            }
                        }
                    }
                    s.Close();
                    writeLog("=clost==");
                    closeLog();
                }

                // Always signals the singleton, whichever controller started this work.
                DownloadController.Instance.UnzipFinish = true;
            }
        }

        public static DownloadController Instance
        {
            get
            {
                if (mInstance == null)
                    mInstance = new DownloadController();

                return mInstance;
            }
        }

        private UnzipWork work;

        private static DownloadController mInstance = null;
    }


}
