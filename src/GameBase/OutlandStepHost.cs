using System.Collections.Generic;

namespace GameBase
{
    /// <summary>
    /// Tells the level-logic events when the outland moves to another step.
    /// </summary>
    public class OutlandStepHost
    {
        /// <summary>
        /// Returning true unregisters the listener.
        /// </summary>
        public delegate bool OutlandStepChangeNotify(int newStep);

        /// <summary>
        /// Returning true unregisters the listener.
        /// </summary>
        public delegate bool OutlandStepTimeOutNotify(int step);

        private List<OutlandStepChangeNotify> mStepChange = new List<OutlandStepChangeNotify>();
        private List<OutlandStepTimeOutNotify> mStepTimeOut = new List<OutlandStepTimeOutNotify>();

        public OutlandStepHost()
        {
        }

        public void RegistStepChangeEvent(OutlandStepChangeNotify notify)
        {
            mStepChange.Add(notify);
        }

        public void RegistStepTimeOutEvent(OutlandStepTimeOutNotify notify)
        {
            mStepTimeOut.Add(notify);
        }

        public void InjectStepChangeEvent(int newStep)
        {
            foreach (OutlandStepChangeNotify notify in mStepChange.ToArray())
            {
                if (notify(newStep))
                {
                    mStepChange.Remove(notify);
                }
            }
        }

        public void Clear()
        {
            mStepChange.Clear();
            mStepTimeOut.Clear();
        }
    }
}
