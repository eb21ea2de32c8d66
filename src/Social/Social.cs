/*
 * An abstract base for sharing to a social platform. The static constructor picks one instance,
 * once, from ClientDef.ChannelType: two channel values get their own subclasses and every other
 * value gets SocialDefault. Callers register success, failure and enable callbacks, which are
 * stored here as multicast delegates for subclasses to raise. The enable callback receives false
 * while a share is being prepared or sent, and true when sharing may be offered again. Subclasses
 * supply the platform calls for zone, share, share-to-player and availability.
 */
namespace Social
{
    public abstract class Social
    {
        private static Social mInstance;
        static Social()
        {
            if (ClientDef.ChannelType == ClientDef.ChannelMomoAppstore)
            {
                mInstance = new SocialMomoAppstore();
            }
            else if (ClientDef.ChannelType == ClientDef.ChannelMomoAndroid)
            {
                mInstance = new SocialMomoAndroid();
            }
            else
            {
                mInstance = new SocialDefault();
            }
        }

        public static Social Instance
        {
            get
            {
                return mInstance;
            }
        }

        public enum ShareType
        {
            MessageBoard = 0,
            ToSelectFriend = 1,
        }

        public virtual void Init()
        {
        }

        public virtual void Unint()
        {
        }

        public delegate void ShareEnableCallback(bool enable);

        public delegate void OnShareSucceed();

        public delegate void OnShareFailed();

        protected OnShareSucceed mShareOnSucceed;
        protected OnShareFailed mOnShareFailed;
        protected ShareEnableCallback mShareEnableCallback;

        /// <summary>
        /// Handlers are combined with +=, so registering the same handler twice makes it run twice.
        /// Each registration needs its own removal.
        /// </summary>
        public void RegisterShareDelegete(OnShareSucceed onSucceed, OnShareFailed onFailed, ShareEnableCallback enableCallback)
        {
            mShareOnSucceed += onSucceed;
            mOnShareFailed += onFailed;
            mShareEnableCallback += enableCallback;
        }

        /// <summary>
        /// Removing a handler that was never registered leaves that delegate as it was.
        /// </summary>
        public void UnregisterShareDelegete(OnShareSucceed onSucceed, OnShareFailed onFailed, ShareEnableCallback enableCallback)
        {
            mShareOnSucceed -= onSucceed;
            mOnShareFailed -= onFailed;
            mShareEnableCallback -= enableCallback;
        }


        /// <summary>
        /// Set by PrepareShareBegin and cleared by PrepareShareEnd. Subclasses read it through
        /// Preparing.
        /// </summary>
        private bool mPreparing = false;
        protected bool Preparing { get { return mPreparing; } }

        public void PrepareShareBegin()
        {
            mPreparing = true;
            if (mShareEnableCallback != null)
            {
                mShareEnableCallback(false);
            }
        }

        public void PrepareShareEnd()
        {
            mPreparing = false;
            if (mShareEnableCallback != null)
            {
                mShareEnableCallback(true);
            }
        }

        public abstract void SetServerZoneId(int id);
        public abstract void Share(string content, string summ, string imagePathString, Social.ShareType shareType);
        public abstract void ShareToPlayer(string playerId, string content, string summ);
        public abstract bool IsCanShare();
    }
}
