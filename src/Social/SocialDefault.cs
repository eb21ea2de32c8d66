/*
 * A fallback sharing backend that logs each request and reports success at once. It re-enables
 * sharing through the enable callback and then calls the success callback. IsCanShare returns true
 * unconditionally.
 */
using UnityEngine;

namespace Social
{
    public class SocialDefault : Social
    {
        public override void SetServerZoneId(int id)
        {
            Debug.Log("SetServerZoneId: " + id);
        }

        public override void Share(string content, string summ, string imagePathString, Social.ShareType shareType)
        {
            Debug.Log("Share. content = " + content + ",summ = " + summ + ",imagePathString = " + imagePathString + " shareType = " + shareType);
            // The enable callback runs before the success callback, so a success handler already
            // sees sharing enabled.
            if (mShareEnableCallback != null)
            {
                mShareEnableCallback(true);
            }
            if (mShareOnSucceed != null)
            {
                mShareOnSucceed();
            }
        }

        public override void ShareToPlayer(string playerId, string content, string summ)
        {
            Debug.Log("ShareToPlayer. content = " + content + ", summ = " + summ + " playerId = " + playerId);
            if (mShareEnableCallback != null)
            {
                mShareEnableCallback(true);
            }
            if (mShareOnSucceed != null)
            {
                mShareOnSucceed();
            }
        }

        public override bool IsCanShare()
        {
            return true;
        }
    }
}
