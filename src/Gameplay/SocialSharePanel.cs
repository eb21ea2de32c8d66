namespace Gameplay
{
    using System;
    using System.Collections;
    using System.IO;
    using UnityEngine;

    public sealed partial class SocialSharePanel : BehaviourLocator<SocialSharePanel, UISystem.SocialShareBhvr>
    {
        private bool mIsCanScene;
        private string mScreenshotpath = string.Empty;
        private SocialSharePkg mSocialSharePkg;
        private bool mStart;
        private JPGEncoder mUtility;

        public SocialSharePanel()
        {
        }

        private IEnumerator Screenshot(Texture2D texture)
        {
            // The encoder is given a quality of 75 and finishes over later frames, so the wait
            // loop polls it once per frame.
            this.mUtility = new JPGEncoder(texture, 75);
            while (!this.mUtility.isDone)
            {
                yield return new WaitForEndOfFrame();
            }
            if (this.mUtility.isDone)
            {
                if (CalcSharePicIsExist())
                {
                    string fullPath = GameUpdate.UpdateFileUtil.CalcLocalAssetFileFullPath(this.mSocialSharePkg.mSharePicPath);
                    // The directory is taken as everything before the last '/', so the path must
                    // use forward slashes.
                    string directoryPath = fullPath.Substring(0, fullPath.LastIndexOf("/"));
                    if (!Directory.Exists(directoryPath))
                    {
                        DirectoryInfo info = Directory.CreateDirectory(directoryPath);
                    }
                    // OpenOrCreate does not truncate, so a shorter new JPEG can leave the tail
                    // bytes of an older, longer file.
                    using (FileStream fileStream = File.Open(fullPath, FileMode.OpenOrCreate))
                    {
                        byte[] bytes = this.mUtility.GetBytes();
                        fileStream.Write(bytes, 0, bytes.Length);
                    }
                }
                // The share buttons are enabled after encoding finishes, even when no picture file
                // was written.
                this.mIsCanScene = true;
                GetTaskProgressBar().ShareImgBtn.isEnabled = true;
                GetTaskProgressBar().ShareToFriendImgBtn.isEnabled = true;
            }
        }
 

        /// <summary>Whether the share package names a picture for the screenshot to be written to.</summary>
        private bool CalcSharePicIsExist()
        {
            return mSocialSharePkg != null && !string.IsNullOrEmpty(mSocialSharePkg.mSharePicPath);
        }

        /// <summary>The window's Bhvr (the static GetTaskProgressBar of the base gives the window).</summary>
        public new UISystem.SocialShareBhvr GetTaskProgressBar()
        {
            return GetBhvr();
        }
    }
}
