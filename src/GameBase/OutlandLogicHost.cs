using System.Collections.Generic;

namespace GameBase
{
    /// <summary>
    /// Tells the level-logic events when a target finishes (by target id or by round number, with
    /// success or failure) and when all ready players have finished.
    /// </summary>
    public class OutlandLogicHost
    {
        /// <summary>
        /// Returning true unregisters the listener.
        /// </summary>
        public delegate bool TargetFinishNotify();

        /// <summary>
        /// Returning true unregisters the listener.
        /// </summary>
        public delegate bool AllReadyPlayersFinishNotify();

        private class TargetFinishEntry
        {
            public int mKey;
            public bool mSucceed;
            public TargetFinishNotify mNotify;
        }

        private List<TargetFinishEntry> mFinishById = new List<TargetFinishEntry>();
        private List<TargetFinishEntry> mFinishByNum = new List<TargetFinishEntry>();
        private List<AllReadyPlayersFinishNotify> mAllReadyPlayersFinish = new List<AllReadyPlayersFinishNotify>();

        public OutlandLogicHost()
        {
        }

        public void RegistTargetFinishById(int targetId, bool succeed, TargetFinishNotify notify)
        {
            mFinishById.Add(new TargetFinishEntry() { mKey = targetId, mSucceed = succeed, mNotify = notify });
        }

        public void RegistTargetFinishByNum(int num, bool succeed, TargetFinishNotify notify)
        {
            mFinishByNum.Add(new TargetFinishEntry() { mKey = num, mSucceed = succeed, mNotify = notify });
        }

        public void RegistAllReadyPlayersFinish(AllReadyPlayersFinishNotify notify)
        {
            mAllReadyPlayersFinish.Add(notify);
        }

        /// <summary>
        /// Calls the listeners registered for this target id and this result.
        /// </summary>
        public void InjectTargetFinishById(int targetId, bool succeed)
        {
            Inject(mFinishById, targetId, succeed);
        }

        /// <summary>
        /// Calls the listeners registered for this round number and this result.
        /// </summary>
        public void InjectTargetFinishByNum(int num, bool succeed)
        {
            Inject(mFinishByNum, num, succeed);
        }

        private static void Inject(List<TargetFinishEntry> entries, int key, bool succeed)
        {
            foreach (TargetFinishEntry entry in entries.ToArray())
            {
                if (entry.mKey == key && entry.mSucceed == succeed && entry.mNotify())
                {
                    entries.Remove(entry);
                }
            }
        }

        public void Clear()
        {
            mFinishById.Clear();
            mFinishByNum.Clear();
            mAllReadyPlayersFinish.Clear();
        }
    }
}
