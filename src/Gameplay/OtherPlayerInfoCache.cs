namespace Gameplay
{
    /// <summary>
    /// Holds fetched profiles by cid, the cids still requested, and the callbacks waiting for or
    /// already past delivery.
    /// </summary>
    public sealed class OtherPlayerInfoCache : ObClassBase
    {
        /// <summary>
        /// Cids asked for but not yet received.
        /// </summary>
        public System.Collections.Generic.List<uint> pendingCids = new System.Collections.Generic.List<uint>();
        private System.Collections.Generic.Dictionary<uint,global::BaseData.PlayerFullInfo> playerInfos = new System.Collections.Generic.Dictionary<uint,global::BaseData.PlayerFullInfo>();
        private System.Collections.Generic.List<global::BaseData.OtherInfoCallbakCmd> waitingCallbacks = new System.Collections.Generic.List<global::BaseData.OtherInfoCallbakCmd>();
        private System.Collections.Generic.List<global::BaseData.OtherInfoCallbakCmd> doneCallbacks = new System.Collections.Generic.List<global::BaseData.OtherInfoCallbakCmd>();
      
        public bool IsCacheReady;
        private OnReceiveOtherFullSuccess onReceiveSuccess;
        private float elapsedTime;
        public delegate void OnReceiveOtherFullSuccess(uint _cid);
    }
}
