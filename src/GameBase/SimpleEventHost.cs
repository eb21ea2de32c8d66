using System;
using System.Collections.Generic;

namespace GameBase
{
    /// <summary>
    /// Passes simple events (keyed by their event class) from the code that raises them to the
    /// level-logic events registered for that class.
    /// </summary>
    public class SimpleEventHost
    {
        /// <summary>
        /// Returning true unregisters the listener.
        /// </summary>
        public delegate bool SimpleEventNotify(params object[] param);

        private Dictionary<Type, List<SimpleEventNotify>> mNotify = new Dictionary<Type, List<SimpleEventNotify>>();

        public SimpleEventHost()
        {
        }

        public void RegistSimpleEvent(Type eventType, SimpleEventNotify notify)
        {
            if (!mNotify.ContainsKey(eventType))
            {
                mNotify.Add(eventType, new List<SimpleEventNotify>());
            }
            mNotify[eventType].Add(notify);
        }

        /// <summary>
        /// Calls the listeners registered for event class T with the given arguments.
        /// </summary>
        public void InjectSimpleEvent<T>(params object[] param) where T : SimpleEvent
        {
            List<SimpleEventNotify> list;
            if (!mNotify.TryGetValue(typeof(T), out list))
            {
                return;
            }
            foreach (SimpleEventNotify notify in list.ToArray())
            {
                if (notify(param))
                {
                    list.Remove(notify);
                }
            }
        }

        public void Clear()
        {
            mNotify.Clear();
        }
    }
}
