using System.Collections.Generic;
using UISystem;
using UnityEngine;


namespace Gameplay
{
    public sealed class DownloadPanel : BehaviourLocator<DownloadPanel, UISystem.DownloadBhvr>
    {
        private bool mBlisUpdateStatic;
        bool bInstall = false;
        /// <summary>
        /// mFilesToDown is the list of files to download. mUpdatingFileIndex is the position in
        /// that list.
        /// </summary>
        List<string> mFilesToDown;
        int mUpdatingFileIndex;
        bool mBlNoNet;
        /// <summary>
        /// mProgress is the download progress. mBlNoNet is set when there is no network.
        /// </summary>
        float mProgress;

        /// <summary>
        /// bInstall is cleared at construction, so no install runs until it is set.
        /// </summary>
        public DownloadPanel()
        {
            bInstall = false;
        }
    }


}
