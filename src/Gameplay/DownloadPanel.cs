/*
 * Shows the download window. Its reconnect button clears the no-network flag and starts the update
 * controller again, and its close button closes the window.
 */
using System.Collections.Generic;
using UISystem;
using UnityEngine;


namespace Gameplay
{
    public sealed class DownloadPanel : BehaviourLocator<DownloadPanel, UISystem.DownloadBhvr>
    {
        private bool mBlisUpdateStatic;
        bool bInstall = false;
        List<string> mFilesToDown;
        int mUpdatingFileIndex;
        bool mBlNoNet;
        float mProgress;

        public DownloadPanel()
        {
            bInstall = false;
        }

        public override void AddBehaviour(UIBehavior bhvr)
        {
            base.AddBehaviour(bhvr);
            GetBhvr().RegisterMessage(DownloadBhvr.GroupKey.Close, CloseWindow);
            GetBhvr().RegisterMessage(DownloadBhvr.GroupKey.OnReconnect, OnReconnect);
        }

        /// <summary>Reconnect starts the update again, as the boot's network-error box does.</summary>
        private void OnReconnect()
        {
            // The flag is cleared before restarting, so a new failure can set it again.
            mBlNoNet = false;
            GameUpdate.UpdateController.StartWorking();
        }
    }


}
