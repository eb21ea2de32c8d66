using System.Collections.Generic;

namespace GameBase
{
    /// <summary>
    /// Calls the registered handlers once per frame (Tick is called from the frame's Update).
    /// Handlers may begin or end ticking, themselves included, while a tick runs.
    /// </summary>
    public static class Ticker
    {
        private static readonly List<System.Action> mHandlers = new List<System.Action>();

        public static void BeginTick(System.Action handler)
        {
            if (!mHandlers.Contains(handler)) mHandlers.Add(handler);
        }

        public static void EndTick(System.Action handler)
        {
            mHandlers.Remove(handler);
        }

        public static void Tick()
        {
            foreach (System.Action handler in mHandlers.ToArray())
            {
                if (mHandlers.Contains(handler)) handler();
            }
        }
    }
}
