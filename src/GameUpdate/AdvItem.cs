/*
 * Obtains one advertisement image and hands it to the matching ad positions. Load reads the cached
 * file when both it and its hash sidecar exist and the sidecar matches HashCode. Otherwise it
 * queues an asynchronous download through ProxyDownloader, with DownloadCallBack as the completion
 * handler. The callback stores the bytes and hash, fills PicBytes and sets the loaded flag.
 * PushData forwards the picture only once that flag is set, so it must run after Load has read
 * locally or after the download has completed.
 */
using UnityEngine;
using System;

using GameUpdate;

namespace GameUpdate {
    public class AdvItem {
        public string FileName = null;
        public string HashCode = null;

        public int Width = 0;
        public int Height = 0;

        public string PositionId;

        public int Index;
        public int JumpEnum;
        public int JumpId;

        // 临时数据(不保存，需要时加载)
        private bool mIsLoaded = false;
        public byte[] PicBytes;

        public AdvItem() {
        }

        public void Load() {
            string localPath = UpdateFileUtil.CalcLocalFileFullPath(EDownloadType.E_DownloadType_Adv, FileName);
            // The hash sidecar sits beside the image with ".txt" appended, e.g. ad.png gets
            // ad.png.txt.
            string localHashPath = localPath + ".txt";

            // 本地没有资源
            if(!GameFileUtil.IsFileExist(localPath) || !GameFileUtil.IsFileExist(localHashPath)) {
                // 直接下载
                string remoteUrl = UpdateFileUtil.CalcRemoteFileURL(EDownloadType.E_DownloadType_Adv, FileName);
                
                ProxyDownloader.AddDownloadRequest(remoteUrl,FileName,EDownloadType.E_DownloadType_Adv,EProcessType.E_ProcessType_Async,DownloadCallBack);
            }
            else {
                // 验证MD5
                string localFileMD5Value = UpdateFileUtil.BytesToAnsiString(GameFileUtil.LoadLocalFile(localHashPath));
                // A sidecar that is empty, or whose text differs from HashCode, counts as stale,
                // so the image is fetched again under the AdvHash download type instead of the
                // plain Adv type.
                if (string.IsNullOrEmpty(localFileMD5Value) || localFileMD5Value.CompareTo(HashCode) != 0) {
                    // 下载文件
                    string remoteUrl = UpdateFileUtil.CalcRemoteFileURL(EDownloadType.E_DownloadType_AdvHash, FileName);

                    ProxyDownloader.AddDownloadRequest(remoteUrl, FileName, EDownloadType.E_DownloadType_AdvHash,EProcessType.E_ProcessType_Async,DownloadCallBack);
                }
                else {
                    // 本地获取
                    PicBytes = GameFileUtil.LoadLocalFile(localPath);
                    // The loaded flag is set only when the file read returned bytes.
                    if (PicBytes != null) {
                        mIsLoaded = true;
                    }
                }
            }
        }

        public void DownloadCallBack(DownloadItem downLoadItem) {
            // On a download error nothing is stored and mIsLoaded stays false, so PushData does
            // nothing for this item.
            if (ProxyDownloader.IsError(downLoadItem)) {
                return;
            }
            // When the item came through WWW, the response bytes are written to the Adv path and
            // HashCode is written ASCII-encoded as the sidecar. HashCode must be non-null here,
            // since Encoding.GetBytes throws on a null string.
            if (ProxyDownloader.IsDownloadItemUseWWW(downLoadItem)) {
                string localPath = UpdateFileUtil.CalcLocalFileFullPath(EDownloadType.E_DownloadType_Adv, FileName);
                string localHashPath = localPath + ".txt";

                GameFileUtil.SaveLocalFile(downLoadItem.WWW.bytes, localPath);
                GameFileUtil.SaveLocalFile(System.Text.Encoding.ASCII.GetBytes(this.HashCode), localHashPath);

                PicBytes = downLoadItem.WWW.bytes;
            }
            else {
                // Otherwise the image is read back from the path computed for the AdvHash type,
                // and the sidecar is written beside that path.
                string localPath = UpdateFileUtil.CalcLocalFileFullPath(EDownloadType.E_DownloadType_AdvHash, FileName);
                string localHashPath = localPath + ".txt";

                GameFileUtil.SaveLocalFile(System.Text.Encoding.ASCII.GetBytes(this.HashCode), localHashPath);

                PicBytes = GameFileUtil.LoadLocalFile(localPath);
            }

            if (PicBytes != null) {
                mIsLoaded = true;
            }
        }

        /// <summary>
        /// Forwards the picture with its size and jump values to every AdvPosition whose
        /// PositionName equals this PositionId.
        /// </summary>
        public void PushData() {
            if(!mIsLoaded) {
                return;
            }

            AdvPosition.SetBytes(this.PositionId, this.Index, this.PicBytes, this.Width,this.Height,this.JumpEnum, this.JumpId);
        }
    }
}
