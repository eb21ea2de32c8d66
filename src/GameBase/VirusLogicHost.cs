using System.Collections.Generic;

namespace GameBase
{
    /// <summary>
    /// Keeps the listeners for the begin and end of a round.
    /// </summary>
    public class VirusLogicHost
    {
        /// <summary>
        /// Returning true unregisters the listener.
        /// </summary>
        public delegate bool RoundBeginEndNotify();

        private List<RoundBeginEndNotify> mRoundBegin = new List<RoundBeginEndNotify>();
        private List<RoundBeginEndNotify> mRoundEnd = new List<RoundBeginEndNotify>();

        public VirusLogicHost()
        {
        }

        public void RegistRoundBeginEvent(RoundBeginEndNotify notify)
        {
            mRoundBegin.Add(notify);
        }

        public void RegistRoundEndEvent(RoundBeginEndNotify notify)
        {
            mRoundEnd.Add(notify);
        }

        public void Clear()
        {
            mRoundBegin.Clear();
            mRoundEnd.Clear();
        }
    }
}
