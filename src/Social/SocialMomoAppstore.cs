/*
 * An App Store channel backend that forwards share requests to MomoAppstoreSDKCaller, passing the
 * bundle identifier with each one, and receives results through MomoAppstoreSDKListener. Init
 * subscribes the result handler and Unint removes it, so results only arrive between those calls.
 * Each share disables sharing through the enable callback right after the request, and
 * OnShareResult re-enables it once success or failure has been reported. IsCanShare asks the SDK.
 */
using UnityEngine;

namespace Social
{
    public class SocialMomoAppstore : Social
    {
        public override void Init()
        {
            MomoAppstoreSDKListener.eventShareResult += OnShareResult;
        }

        public override void Unint()
        {
            MomoAppstoreSDKListener.eventShareResult -= OnShareResult;
        }

        public override void SetServerZoneId(int id)
        {
            Debug.Log("SetServerZoneId: " + id);
            // The zone id is passed through unchanged as a number.
            MomoAppstoreSDKCaller.SetServerZone(id);
        }

        public override void Share(string content, string summ, string imagePathString, Social.ShareType shareType)
        {
            Debug.Log("Share. content = " + content + ",summ = " + summ + ",imagePathString = " + imagePathString + " shareType = " + shareType);
            // Each known share type maps to its access-type value, passed as an int. Any other
            // value falls back to NewsFeed. Here content comes before summ, the reverse of the
            // Android backend.
            if (shareType == ShareType.MessageBoard)
            {
                MomoAppstoreSDKCaller.Share(content, summ, imagePathString, ClientDef.BundleIdentifier, (int)MomoAppstoreSDKCaller.EShareAccessType.MessageBoard);
            }
            else if (shareType == ShareType.ToSelectFriend)
            {
                MomoAppstoreSDKCaller.Share(content, summ, imagePathString, ClientDef.BundleIdentifier, (int)MomoAppstoreSDKCaller.EShareAccessType.ToSelectFriend);
            }
            else
            {
                MomoAppstoreSDKCaller.Share(content, summ, imagePathString, ClientDef.BundleIdentifier, (int)MomoAppstoreSDKCaller.EShareAccessType.NewsFeed);
            }
            if (mShareEnableCallback != null)
            {
                mShareEnableCallback(false);
            }
        }

        public override void ShareToPlayer(string playerId, string content, string summ)
        {
            Debug.Log("ShareToPlayer. content = " + content + ", summ = " + summ + " playerId = " + playerId);
            // The player id goes third, after content and summ.
            MomoAppstoreSDKCaller.ShareToPlayer(content, summ, playerId, ClientDef.BundleIdentifier);
            if (mShareEnableCallback != null)
            {
                mShareEnableCallback(false);
            }
        }

        /// <summary>
        /// Any result other than Succeed counts as failure. The enable callback runs last in both
        /// cases.
        /// </summary>
        void OnShareResult(MomoAppstoreSDKListener.EShareResult result)
        {
            if (result == MomoAppstoreSDKListener.EShareResult.Succeed)
            {
                if (mShareOnSucceed != null)
                {
                    mShareOnSucceed();
                }
            }
            else
            {
                if (mOnShareFailed != null)
                {
                    mOnShareFailed();
                }
            }
            if (mShareEnableCallback != null)
            {
                mShareEnableCallback(true);
            }
        }

        public override bool IsCanShare()
        {
            return MomoAppstoreSDKCaller.IsCanShare();
        }
    }
}
