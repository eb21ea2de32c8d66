/*
 * Downloads the expansion package through the platform SDK when unlock packages are enabled and a
 * package file path is set, and otherwise reports success at once. The SDK's finish event routes
 * to the same completion handler, which unsubscribes and then calls the stored callback a single
 * time.
 */
namespace GameUpdate
{
    public class LoadExpansionPackageLogic
    {
        public delegate void OnLoadExpansionPackageFinish(bool success);

        private static OnLoadExpansionPackageFinish mCallback;

		public static void Start(OnLoadExpansionPackageFinish callback){
			mCallback = callback;

			if (ClientDef.IsUnlockPachageEnable)
			{
				if(!string.IsNullOrEmpty(FenbeRio.FenbeRio.Instance.GetPackageFilePath()))
				{
					CommonSDKListener.eventSetBelnoRaDownloaderFinish += LoadExpansionPackageFinish;

					AuthInfo authInfo = GlobalConfig.Instance.GetAuthById(GameBase.AuthIP.Instance.IpKey);
					// The URL is the auth entry's update host joined with the platform path and
					// then "v" plus the build number; for example, build 57 gives a final segment
					// "v57".
					string authsurl = UpdateFileUtil.JoinPath(authInfo.UpdateHost, GlobalConfig.Instance.GetUrlByPlatForm(ClientDef.ClientPlatform));
					authsurl = UpdateFileUtil.JoinPath(authsurl, string.Format ("v{0}", ClientDef.ClientVersion.BuildNum));

					CommonSDKCaller.StartDownloadOBBFiles(authsurl);
				}
				else
				{
					LoadExpansionPackageFinish(true);
				}
			}
			else
			{
				LoadExpansionPackageFinish(true);
			}
		}


		private static void LoadExpansionPackageFinish(bool success)
		{
			// Removing a handler that was never added does nothing, so this is also valid on the
			// immediate-success paths.
			CommonSDKListener.eventSetBelnoRaDownloaderFinish -= LoadExpansionPackageFinish;

			if (mCallback != null)
			{
				mCallback(success);
				mCallback = null;
			}
		}
    }
}
