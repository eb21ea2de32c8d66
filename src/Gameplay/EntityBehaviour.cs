/*
 * Defines pooled entity behaviours and the flag that records their state. BehaviourPool<T> keeps
 * one queue per behaviour type. Acquire takes a queued instance or creates a new one, then resets
 * and activates it. Calling Release on a behaviour sends it back through the ReleaseHandler that
 * the pool attached when it created the object. The subclasses add only public fields on top of
 * this life cycle.
 */
using System.Collections.Generic;

namespace Gameplay
{
    public abstract partial class EntityBehaviour : ObClassBase
    {
        /// <summary>
        /// Set only by BehaviourPool when it creates the instance. A behaviour made with new
        /// anywhere else keeps it null, so Release does nothing for it.
        /// </summary>
        public EntityBehaviour.ReleaseDelegate ReleaseHandler;
        protected EntityBehaviour.BehaviourFlag state;

        /// <summary>
        /// Clears the behaviour for reuse; subclasses clear their own data too.
        /// </summary>
        public virtual void Reset()
        {
            // Puts the state back to the table's idle value. Overrides add their own clearing on
            // top of this.
            state = BehaviourFlag.FlagIdle;
        }

        public void Activate()
        {
            state = BehaviourFlag.FlagActive;
        }

        public void Deactivate()
        {
            state = BehaviourFlag.FlagIdle;
        }

        /// <summary>
        /// Hands the behaviour back to the pool it came from.
        /// </summary>
        public void Release()
        {
            if (ReleaseHandler != null)
            {
                ReleaseHandler(this);
            }
        }

        public partial struct BehaviourFlag
        {
            /// <summary>
            /// Flags compare by this int. The named flags below take their values from the table.
            /// </summary>
            private int value;

            public BehaviourFlag(int value)
            {
                this.value = value;
            }

            /// <summary>
            /// Table values are plain ints, so they convert straight into a flag.
            /// </summary>
            public static implicit operator BehaviourFlag(int value)
            {
                return new BehaviourFlag(value);
            }

            public static bool operator ==(BehaviourFlag a, BehaviourFlag b)
            {
                return a.value == b.value;
            }

            public static bool operator !=(BehaviourFlag a, BehaviourFlag b)
            {
                return a.value != b.value;
            }

            public static EntityBehaviour.BehaviourFlag FlagIdle = ConstantTable.GetInt(43694);
            public static EntityBehaviour.BehaviourFlag FlagActive = ConstantTable.GetInt(43698);
            public static EntityBehaviour.BehaviourFlag FlagPaused = ConstantTable.GetInt(43702);
            public static EntityBehaviour.BehaviourFlag FlagDone = ConstantTable.GetInt(43706);

            /// <summary>
            /// Another BehaviourFlag compares by value through ==; any other object falls back to
            /// the base comparison.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is EntityBehaviour.BehaviourFlag)
                    return this == (EntityBehaviour.BehaviourFlag)obj;
                return base.Equals(obj);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        public delegate void ReleaseDelegate(EntityBehaviour inAction);
    }

    public sealed class BehaviourPool<T> : ObClassBase where T : EntityBehaviour, new()
    {
        /// <summary>
        /// Static members of a generic class exist once per closed type, so each behaviour type T
        /// has its own queue.
        /// </summary>
        private static Queue<T> pool;

        static BehaviourPool()
        {
            pool = new Queue<T>();
        }

        public static T Acquire()
        {
            T item;
            if (pool.Count == 0)
            {
                item = new T();
                // The handler is attached once at creation and stays with the object through every
                // reuse.
                item.ReleaseHandler = new EntityBehaviour.ReleaseDelegate(Release);
            }
            else
            {
                item = pool.Dequeue();
            }
            // Reset runs before Activate because Reset leaves the state idle. In the other order,
            // an acquired behaviour would come back idle.
            item.Reset();
            item.Activate();
            return item;
        }

        private static void Release(EntityBehaviour behaviour)
        {
            // A behaviour of a different type is ignored rather than queued in the wrong pool.
            if (behaviour is T)
            {
                // Queued items are deactivated first, so everything waiting in the pool holds the
                // idle flag.
                behaviour.Deactivate();
                pool.Enqueue(behaviour as T);
            }
        }
    }

    public sealed class IdleBehaviour : EntityBehaviour
    {
    }

    public sealed class SoundBehaviour : EntityBehaviour
    {
        public string Name1;
        public string Name2;
        public bool Flag1;
        public bool Flag2;
        public string Name3;
        public float Value;
    }

    public sealed class RecoilBehaviour : EntityBehaviour
    {
        public bool Flag;
    }

    public sealed class ExitBehaviour : EntityBehaviour
    {
    }
}
