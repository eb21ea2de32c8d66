/*
 * Shares a screenshot through the Social service. ShowShare copies the screen into a texture and
 * starts Screenshot. Screenshot waits for the JPG encoder, writes the bytes to the package's
 * picture path when one is named, and only then sets mIsCanScene and enables the buttons. Until
 * then Share sends nothing and OnShareEnable keeps the buttons off. The share callbacks registered
 * in Init clear mStart, and a success also closes the window.
 */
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

        public override void Init()
        {
            Social.Social.Instance.RegisterShareDelegete(OnShareSucceed, OnShareFailed, OnShareEnable);
        }

        public override void AddBehaviour(UISystem.UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(UISystem.SocialShareBhvr.GroupKey.ShareImg, ShareImg);
            GetBhvr().RegisterMessage(UISystem.SocialShareBhvr.GroupKey.ShareToFriend, ShareToFriend);
            GetBhvr().RegisterMessage(UISystem.SocialShareBhvr.GroupKey.Close, CloseWindow);
        }

        /// <summary>
        /// Opens the share window on a screenshot of the screen now shown; the share buttons wait
        /// until the picture is encoded (and written to the package's picture path, if it names
        /// one).
        /// </summary>
        public void ShowShare(SocialSharePkg socialSharePkg)
        {
            this.mSocialSharePkg = socialSharePkg;
            this.mIsCanScene = false;
            this.mStart = true;
            // The full local path is resolved here and is the image path Share hands to the Social
            // service. Screenshot resolves the same path again to write the file.
            this.mScreenshotpath = CalcSharePicIsExist() ? GameUpdate.UpdateFileUtil.CalcLocalAssetFileFullPath(socialSharePkg.mSharePicPath) : string.Empty;
            OpenWindow();
            GetBhvr().ShareImgBtn.isEnabled = false;
            GetBhvr().ShareToFriendImgBtn.isEnabled = false;
            // ReadPixels copies the full screen from the active render target into an RGB24
            // texture without mipmaps, and Apply uploads it before encoding starts.
            Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            texture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
            texture.Apply();
            CoroutineUtil.StartCoroutine(Screenshot(texture));
        }

        /// <summary>Shares the screenshot on the player's message board.</summary>
        public void ShareImg()
        {
            Share(Social.Social.ShareType.MessageBoard);
        }

        /// <summary>Shares the screenshot with a friend the player picks.</summary>
        public void ShareToFriend()
        {
            Share(Social.Social.ShareType.ToSelectFriend);
        }

        private void Share(Social.Social.ShareType shareType)
        {
            if (this.mIsCanScene)
            {
                // Title and text are passed empty, so only the screenshot path and the share type
                // carry information.
                Social.Social.Instance.Share(string.Empty, string.Empty, this.mScreenshotpath, shareType);
            }
        }

        private void OnShareSucceed()
        {
            this.mStart = false;
            CloseWindow();
        }

        /// <summary>A failed share leaves the window open so the player can try again.</summary>
        private void OnShareFailed()
        {
            this.mStart = false;
        }

        private void OnShareEnable(bool enable)
        {
            if (GetBhvr() != null)
            {
                // The service's enable flag counts only once the screenshot is ready, so an enable
                // event that arrives early cannot turn the buttons on.
                GetBhvr().ShareImgBtn.isEnabled = enable && this.mIsCanScene;
                GetBhvr().ShareToFriendImgBtn.isEnabled = enable && this.mIsCanScene;
            }
        }

        private IEnumerator Screenshot(Texture2D texture)
        {
            // Encodes at quality 75 and polls isDone once per frame end, so a slow encode only
            // delays enabling the buttons.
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
                    // The directory is everything before the last slash: for a/b/pic.jpg it is
                    // a/b. The directory is created when missing, before the file is opened.
                    string directoryPath = fullPath.Substring(0, fullPath.LastIndexOf("/"));
                    if (!Directory.Exists(directoryPath))
                    {
                        Directory.CreateDirectory(directoryPath);
                    }
                    // Opens or creates the file and writes the encoded bytes from its start. The
                    // using block closes the file before the buttons are enabled.
                    using (FileStream fileStream = File.Open(fullPath, FileMode.OpenOrCreate))
                    {
                        byte[] bytes = this.mUtility.GetBytes();
                        fileStream.Write(bytes, 0, bytes.Length);
                    }
                }
                this.mIsCanScene = true;
                GetBhvr().ShareImgBtn.isEnabled = true;
                GetBhvr().ShareToFriendImgBtn.isEnabled = true;
            }
        }
 

        /// <summary>Whether the share package names a picture for the screenshot to be written to.</summary>
        private bool CalcSharePicIsExist()
        {
            return mSocialSharePkg != null && !string.IsNullOrEmpty(mSocialSharePkg.mSharePicPath);
        }
    }
}
