/*
 * Dispatches typed callbacks. EventCenter keeps one ActionHandler per delegate type T, and
 * Trigger<T> passes its arguments to that handler's Inject, which calls Invoke on each registered
 * listener through FieldsOpUtil.CallFun. Registering and unregistering during a dispatch are
 * queued in mToAdd and mToDel and applied after the outermost Inject, removals first, so the list
 * being iterated is not changed mid-loop.
 */
using System;
using System.Collections.Generic;

namespace GameBase
{
    public class ActionHandler<T>
    {
        private List<T> mList = new List<T>();
        /// <summary>
        /// True while any Inject is iterating mList. Register and Unregister check it to decide
        /// between changing mList directly and queuing the change.
        /// </summary>
        private bool mCriticalSection = false;
        private List<T> mToAdd;
        private List<T> mToDel;

        #region Public area

        public void Register(T notify)
        {
            // A listener already in mList is ignored, so mList never holds the same listener
            // twice.
            if( this.mList.IndexOf(notify) == -1 )
            {
                if( !this.mCriticalSection )
                    this.mList.Add(notify);
                else
                {
                    if( this.mToAdd == null )
                        this.mToAdd = new List<T>();
                    if( this.mToAdd.IndexOf(notify) == -1 )
                        this.mToAdd.Add(notify);
                }
            }
        }

        public void Unregister(T notify)
        {
            // Unregistering a listener that is not in mList does nothing, whether or not a
            // dispatch is running.
            if( this.mList.IndexOf(notify) != -1 )
            {
                if( !this.mCriticalSection )
                    this.mList.Remove(notify);
                else
                {
                    if( this.mToDel == null )
                        this.mToDel = new List<T>();
                    if( this.mToDel.IndexOf(notify) == -1 )
                        this.mToDel.Add(notify);
                }
            }
        }

        // Don't use ref on param, that will impact the performance
        public void Inject(params object[] param)
        {
            bool wasInDispatch = this.mCriticalSection;
            this.mCriticalSection = true;

            // Null entries are skipped. param is passed on unchanged, so its count and types must
            // fit the listener's Invoke.
            foreach (T t in this.mList)
            {
                if( t != null )
                    FieldsOpUtil.CallFun(t, "Invoke", param);
            }

            // A nested Inject leaves queued changes for the outermost dispatch to apply.
            if( wasInDispatch )
                return;

            if( this.mToDel != null )
            {
                foreach( T t in this.mToDel )
                    this.mList.Remove(t);
                this.mToDel = null;
            }

            if( this.mToAdd != null )
            {
                foreach( T t in this.mToAdd )
                    this.mList.Add(t);
                this.mToAdd = null;
            }

            // Only the outermost Inject clears this flag, so the outer foreach never sees direct
            // list changes.
            this.mCriticalSection = false;
        }
        #endregion
    }

    public class EventCenter
    {
        /// <summary>
        /// Created eagerly as a static readonly field, so Instance is never null.
        /// </summary>
        readonly static EventCenter mInstance = new EventCenter();
        public static EventCenter Instance
        {
            get
            {
                return mInstance;
            }
        }
	
        private Dictionary<Type, object> mEvents = new Dictionary<Type, object>();

        public void Register<T>(T func)
        {
            Type key = typeof(T);
            // The key is the type argument at the call site. Register<Action<int>> and
            // Trigger<Action<int>> meet, but a listener registered under another T is never
            // reached.
            if( !mEvents.ContainsKey(key) )
                mEvents.Add(typeof(T), new ActionHandler<T>());
			
            ActionHandler<T> handler = mEvents[key] as ActionHandler<T>;
            if( handler != null )
                handler.Register(func);
        }

        public void Unregister<T>(T func)
        {
            Type key = typeof(T);
            if( mEvents.ContainsKey(key) )
            {
                ActionHandler<T> handler = mEvents[key] as ActionHandler<T>;
                if( handler != null )
                    handler.Unregister(func);
            }
        }

        // Don't use ref on params, that will impact the performance!
        public void Trigger<T>(params object[] param)
        {
            // Triggering a type that has no registrations does nothing.
            Type key = typeof(T);
            if( mEvents.ContainsKey(key) )
            {
                ActionHandler<T> handler = mEvents[key] as ActionHandler<T>;
                if( handler != null )
                {
                    handler.Inject(param);
                }
            }
        }
    }

}
