/*
 * A backend that forwards share requests to MomoAnCaller and receives results later through
 * MomoAnListener. Init subscribes the result handler and Unint removes it, so results reach this
 * object only between those two calls. Each share disables sharing through the enable callback
 * right after the request is made. OnShareResult re-enables it after reporting success or failure.
 */
using UnityEngine;

namespace Social
{
    public class SocialMomoAndroid : Social
    {
        public override void Init()
        {
            MomoAnListener.eventShareCallBack += OnShareResult;
        }

        public override void Unint()
        {
            MomoAnListener.eventShareCallBack -= OnShareResult;
        }

        public override void SetServerZoneId(int id)
        {
            // The zone id becomes the sid query value of the game-server address, e.g. an id of 3
            // ends the address with sid=3.
            string gameServer = string.Format("http://gamecenter.immomo.com/moshen?sid={0}", id);
            Debug.Log("SetServerZoneId: " + id + " to " + gameServer);
            MomoAnCaller.SetGameServer(gameServer);
        }

        public override void Share(string content, string summ, string imagePathString, Social.ShareType shareType)
        {
            Debug.Log("Share. content = " + content + ",summ = " + summ + ",imagePathString = " + imagePathString + " shareType = " + shareType);
            // Each of the two known share types maps to its platform counterpart. Any other value,
            // such as an integer cast to ShareType, falls back to NewsFeed. summ is passed before
            // content.
            if (shareType == ShareType.MessageBoard)
            {
                MomoAnCaller.Share(MomoAnCaller.MomoShareType.MessageBoard, summ, content, imagePathString);
            }
            else if (shareType == ShareType.ToSelectFriend)
            {
                MomoAnCaller.Share(MomoAnCaller.MomoShareType.ToSelectFriend, summ, content, imagePathString);
            }
            else
            {
                MomoAnCaller.Share(MomoAnCaller.MomoShareType.NewsFeed, summ, content, imagePathString);
            }

            if (mShareEnableCallback != null)
            {
                mShareEnableCallback(false);
            }
        }

        public override void ShareToPlayer(string playerId, string content, string summ)
        {
            Debug.Log("ShareToPlayer. content = " + content + ", summ = " + summ + " playerId = " + playerId);
            // The platform call takes the player id first, then summ, then content.
            MomoAnCaller.ShareToFriendWithId(playerId, summ, content);
            if (mShareEnableCallback != null)
            {
                mShareEnableCallback(false);
            }
        }

        /// <summary>
        /// Any result other than Success counts as failure. The enable callback runs last in both
        /// cases.
        /// </summary>
        void OnShareResult(MomoAnListener.ShareCallBackState result)
        {
            if (result == MomoAnListener.ShareCallBackState.Success)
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

        /// <summary>
        /// Availability is decided by the platform call each time this is asked.
        /// </summary>
        public override bool IsCanShare()
        {
            return MomoAnCaller.IsAllowShare();
        }
    }
}
