/*
 * Defines small value wrappers for numbers from a table, helpers for searching Unity transform
 * trees and for sorting and shuffling arrays and lists, and the runtime parts of target awareness
 * and animation. Each kind or key struct keeps one raw number and exposes named static instances
 * built from ConstantTable.ayn when the type is first used. AgentTracker holds a static registry
 * of entities that FindNearestEnemy scans. ActorBase subclasses keep a per-actor memory of
 * targets, which Observe refreshes with a line-of-sight raycast. AnimController reads clip
 * requests from the owner's behaviour on each Tick and otherwise picks idle, walk or run from the
 * navigation speed. Singleton<T> lazily creates one shared instance per service type.
 */
using Gameplay;
using UnityEngine;

namespace Gameplay {
    public partial struct ItemKind : ObClassBase
    {
        /// <summary>
        /// The raw table number is the whole identity of an ItemKind, and AreEqual, Equals and
        /// GetHashCode all use it.
        /// </summary>
        int value;

        /// <summary>
        /// Wraps a raw table value.
        /// </summary>
        public static ItemKind FromValue(int a)
        {
            // FromValue and the constructor give the same result, so FromValue(7) and new
            // ItemKind(7) are AreEqual and both hash to 7.
            return new ItemKind(a);
        }

        /// <summary>
        /// Two values are equal when they wrap the same raw value.
        /// </summary>
        public static bool AreEqual(ItemKind a, ItemKind b)
        {
            return a.value == b.value;
        }
        public ItemKind(int a)
        {
            value = a;
        }
        /// <summary>
        /// These statics are filled in declaration order when the type is first touched, and each
        /// calls ConstantTable.ayn once. They are plain static fields, so assigning one changes it
        /// for every later reader.
        /// </summary>
        public static ItemKind Kind00 = FromValue(ConstantTable.ayn(40902));
        public static ItemKind NORMAL = FromValue(ConstantTable.ayn(40906));
        public static ItemKind Kind02 = FromValue(ConstantTable.ayn(40910));
        public static ItemKind AI_GENERIC = FromValue(ConstantTable.ayn(40914));
        public static ItemKind Claw = FromValue(ConstantTable.ayn(40918));
        public static ItemKind Spitter = FromValue(ConstantTable.ayn(40922));
        public static ItemKind SpitterWiz = FromValue(ConstantTable.ayn(40926));
        public static ItemKind BugQueen = FromValue(ConstantTable.ayn(40930));
        public static ItemKind InstableBug = FromValue(ConstantTable.ayn(40934));
        public static ItemKind Boss = FromValue(ConstantTable.ayn(40938));
        public static ItemKind AI_JUMPSPIT = FromValue(ConstantTable.ayn(40942));
        public static ItemKind AI_LOBSTER = FromValue(ConstantTable.ayn(40946));
        public static ItemKind AI_GATLING = FromValue(ConstantTable.ayn(40950));
        public static ItemKind AI_DRAGON_LV1 = FromValue(ConstantTable.ayn(40954));
        public static ItemKind Commando = FromValue(ConstantTable.ayn(40958));
        public static ItemKind Monster15 = FromValue(ConstantTable.ayn(40962));
        public static ItemKind EPAWN_TYPE_NPC = FromValue(ConstantTable.ayn(40966));
        public static ItemKind EPAWN_TYPE_NPC_FOLLOW = FromValue(ConstantTable.ayn(40970));
        public static ItemKind EPAWN_TYPE_ASSISTANT_PLAYER = FromValue(ConstantTable.ayn(40974));
        public static ItemKind CharacterMercenarie = FromValue(ConstantTable.ayn(40978));
        public static ItemKind Monster20 = FromValue(ConstantTable.ayn(40982));
        public static ItemKind MonsterMercenarie = FromValue(ConstantTable.ayn(40986));
        public static ItemKind UIHP_Actor = FromValue(ConstantTable.ayn(40990));
        public static ItemKind Monster23 = FromValue(ConstantTable.ayn(40994));
        public static ItemKind MachineGun = FromValue(ConstantTable.ayn(40998));
        public static ItemKind Monster25 = FromValue(ConstantTable.ayn(41002));
        public static ItemKind UIHP_NPC = FromValue(ConstantTable.ayn(41006));
        public static ItemKind Kind27 = FromValue(ConstantTable.ayn(41010));
        public static ItemKind Kind28 = FromValue(ConstantTable.ayn(41014));
        public static ItemKind Kind29 = FromValue(ConstantTable.ayn(41018));
        public static ItemKind BossWorm = FromValue(ConstantTable.ayn(41022));
        public static ItemKind Kind31 = FromValue(ConstantTable.ayn(41026));
        public static ItemKind Kind32 = FromValue(ConstantTable.ayn(41030));
        public static ItemKind BossStoner = FromValue(ConstantTable.ayn(41034));
        public static ItemKind Kind34 = FromValue(ConstantTable.ayn(41038));
        public static ItemKind Kind35 = FromValue(ConstantTable.ayn(41042));
        public static ItemKind Kind36 = FromValue(ConstantTable.ayn(41046));
        public static ItemKind Kind37 = FromValue(ConstantTable.ayn(41050));
        public static ItemKind Kind38 = FromValue(ConstantTable.ayn(41054));
        public override bool Equals(object obj)
        {
            // Only another ItemKind compares by raw value here; any other object goes to the base
            // ValueType comparison, which returns false for an object of a different type, such as
            // a boxed RegionKind with the same number.
            if (obj is ItemKind) {
                return AreEqual(this, ((ItemKind)obj));
            }
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            // Returning the raw value gives equal kinds equal hashes, which a Dictionary or
            // HashSet keyed by ItemKind relies on.
            return value;
        }
    }
}
namespace Gameplay {
    public partial struct RegionKind : ObClassBase
    {
        int value;

        /// <summary>
        /// Wraps a raw table value.
        /// </summary>
        public static RegionKind FromValue(int a)
        {
            RegionKind r;
            // Assigning the only field makes the local fully assigned, so the struct can be
            // returned without calling a constructor.
            r.value = a;
            return r;
        }
        public static RegionKind None = FromValue(ConstantTable.ayn(41062));
        public static RegionKind Region01 = FromValue(ConstantTable.ayn(41066));
        public static RegionKind Region02 = FromValue(ConstantTable.ayn(41070));
        public static RegionKind Region03 = FromValue(ConstantTable.ayn(41074));
        public static RegionKind Region04 = FromValue(ConstantTable.ayn(41078));
    }
}
namespace Gameplay {
    public partial struct SlotKind : ObClassBase
    {
        int value;

        /// <summary>
        /// Wraps a raw table value.
        /// </summary>
        public static SlotKind FromValue(int a)
        {
            SlotKind r;
            r.value = a;
            return r;
        }
        public static SlotKind None = FromValue(ConstantTable.ayn(41086));
        public static SlotKind Slot01 = FromValue(ConstantTable.ayn(41090));
        public static SlotKind Slot02 = FromValue(ConstantTable.ayn(41094));
    }
}
namespace Gameplay {
    sealed partial class UnitUtil : ObClassBase
    {
        /// <summary>
        /// The first transform with the given name under the given one, searched depth first,
        /// the transform itself included; null when there is none.
        /// </summary>
        public static Transform FindChildByName(Transform parent, string name)
        {
            // The transform itself is tested before its children, so a match on parent wins over
            // any descendant with the same name.
            if (parent.name == name)
            {
                return parent;
            }
            // Children are tried in index order, and each subtree is searched completely before
            // the next sibling. For Root with children A (which holds a child named X) and X,
            // searching for "X" returns A's child, not Root's direct child.
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform found = FindChildByName(parent.GetChild(i), name);
                // Null from a subtree means no match there, so the loop moves on; the first
                // non-null result ends the whole search. The recursion goes as deep as the
                // hierarchy does.
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
public static class TransFE {
    /// <summary>
    /// This extension form lets callers write someTransform.FindChildByName("Hand"); it adds no
    /// behaviour of its own.
    /// </summary>
    public static Transform FindChildByName(this Transform inTransform, string inName) {
        return Gameplay.UnitUtil.FindChildByName(inTransform, inName);
    }
}
public static class ArrayExt
{
    /// <summary>
    /// After sorting, the loop walks the array with start at the first element of a group that cmp
    /// reports equal to array[start]. When an element differs, the group before it goes to
    /// ShuffleRange if its length passes the ConstantTable threshold, and start moves to the
    /// differing element.
    /// </summary>
    public static void Sort<T>(this T[] array, System.Comparison<T> cmp) {
        // Array.Sort with a Comparison sorts in place and is not stable, so elements that compare
        // equal may come out in any order.
        System.Array.Sort(array, cmp);
        int start = ((Gameplay.ConstantTable.ayn(41182)));
        int count = array.Length;
        for (int i = ((Gameplay.ConstantTable.ayn(41186))); i < count; i += (Gameplay.ConstantTable.ayn(41198))) {
            if (((cmp.Invoke(array[start], array[i]) != 0))) {
                if ((((i - start) > (Gameplay.ConstantTable.ayn(41190))))) {
                    ShuffleRange(array, start, i - (Gameplay.ConstantTable.ayn(41194)));
                }
                start = (i);
            }
        }
        // Nothing after the final group closes it inside the loop, so it is checked and shuffled
        // here.
        if ((((count - start) > (Gameplay.ConstantTable.ayn(41202))))) {
            ShuffleRange(array, start, count - (Gameplay.ConstantTable.ayn(41206)));
        }
    }
    public static void ShuffleRange<T>(this T[] array, int idxFrom, int idxTo) {
        // Walks i down from idxTo and swaps array[i] with an index drawn by MUL.rnd.Next between
        // idxFrom and a bound built from i. On the first pass array[idxTo] is read, so idxTo must
        // be a valid index whenever it exceeds idxFrom.
        for (int i = ((idxTo)); i > idxFrom; i -= (Gameplay.ConstantTable.ayn(41214))) {
            int j = ((MUL.rnd.Next(idxFrom, i + (Gameplay.ConstantTable.ayn(41210)))));
            T tmp = (array[i]);
            array[i] = array[j];
            array[j] = tmp;
        }
    }
    public static void ShuffleListRange<T>(this System.Collections.Generic.List<T> list, int idxFrom, int idxTo) {
        // Same walk as ShuffleRange through the List indexer, so idxTo must be below list.Count
        // whenever it exceeds idxFrom.
        for (int i = ((idxTo)); i > idxFrom; i -= (Gameplay.ConstantTable.ayn(41222))) {
            int j = ((MUL.rnd.Next(idxFrom, i + (Gameplay.ConstantTable.ayn(41218)))));
            T tmp = (list[i]);
            list[i] = list[j];
            list[j] = tmp;
        }
    }
    public static void ShuffleArray<T>(this T[] array) {
        // remaining marks the end of the part not yet shuffled. Each pass picks j from
        // MUL.rnd.Next below remaining, lowers remaining by the table step, and swaps array[j]
        // into the slot at the new remaining, so the settled tail grows from the back.
        int remaining = ((array.Length));
        while (((remaining > (Gameplay.ConstantTable.ayn(41234))))) {
            int j = ((MUL.rnd.Next((Gameplay.ConstantTable.ayn(41226)), remaining)));
            remaining -= (Gameplay.ConstantTable.ayn(41230));
            T tmp = (array[j]);
            array[j] = array[remaining];
            array[remaining] = tmp;
        }
    }
    public static void ShuffleList<T>(this System.Collections.Generic.List<T> list) {
        // Same procedure as ShuffleArray, using list.Count and the List indexer.
        int remaining = ((list.Count));
        while (((remaining > (Gameplay.ConstantTable.ayn(41246))))) {
            int j = ((MUL.rnd.Next((Gameplay.ConstantTable.ayn(41238)), remaining)));
            remaining -= (Gameplay.ConstantTable.ayn(41242));
            T tmp = (list[j]);
            list[j] = list[remaining];
            list[remaining] = tmp;
        }
    }
    public static void addnex<T>(this System.Collections.Generic.List<T> list, T item) {
        // Adds the item only when list.IndexOf returns the table value ConstantTable.ayn(41250).
        // IndexOf scans linearly with default equality, so each call costs time in proportion to
        // the list length.
        if (((list.IndexOf(item) == (Gameplay.ConstantTable.ayn(41250))))) {
            list.Add(item);
        }
    }
    public static int CheckLen<T>(this T[] array) {
        // A null array yields the table value instead of throwing, so callers can take the length
        // of an optional array without a null check.
        return (((array == null)) ? ((Gameplay.ConstantTable.ayn(41254))) : (array.Length));
    }
}
namespace Gameplay {
    public sealed class AgentTracker : ObClassBase
    {
        /// <summary>
        /// This flag gates only FindNearestEnemy; Add, Remove, Target and Untarget keep updating
        /// the registry while it is false.
        /// </summary>
        static bool enabled;
        /// <summary>
        /// One shared registry for the whole game, created in the static constructor before first
        /// use.
        /// </summary>
        static System.Collections.Generic.List<AgentTracker.Info> entries;
        static AgentTracker()
        {
            // Starts enabled when the table value is non-zero; SetEnabled can change it later.
            enabled = ConstantTable.ayn(41278) != 0;
            entries = new System.Collections.Generic.List<AgentTracker.Info>();
        }
        /// <summary>
        /// The filter objects carry the entity to match, so their Matches methods can be passed as
        /// predicates to List.RemoveAll and FindIndex. AgentFilter and TargetFilter both compare
        /// the entry's entity to theirs with ==.
        /// </summary>
        sealed class AgentFilter
        {
            internal Entity2 inAgent;
            public AgentFilter()
            {
            }
            internal bool Matches(AgentTracker.Info at)
            {
                return at.entity == inAgent;
            }
        }
        sealed class TargetFilter
        {
            internal Entity2 inTarget;
            public TargetFilter()
            {
            }
            internal bool Matches(AgentTracker.Info at)
            {
                return at.entity == inTarget;
            }
        }
        /// <summary>
        /// Info is a value type, so a copy taken from the list must be written back for a change to
        /// stick, as AddCount does.
        /// </summary>
        public struct Info
        {
            public Entity2 entity;
            /// <summary>
            /// The number of brains targeting the entity. AddCount keeps it at zero or above, and
            /// FindNearestEnemy does not read it.
            /// </summary>
            public int cnt;
        }

        /// <summary>
        /// Registers an entity as a possible target.
        /// </summary>
        public static void Add(Entity2 entity)
        {
            // Removing first keeps each entity in the list at most once and resets its count to
            // zero when it is added again.
            Remove(entity);
            AgentTracker.Info info;
            info.entity = entity;
            info.cnt = 0;
            entries.Add(info);
        }

        public static void Remove(Entity2 entity)
        {
            AgentTracker.AgentFilter filter = new AgentTracker.AgentFilter();
            filter.inAgent = entity;
            // RemoveAll drops every matching entry; removing an entity that was never added does
            // nothing.
            entries.RemoveAll(filter.Matches);
        }

        /// <summary>
        /// Counts one more brain targeting the entity.
        /// </summary>
        public static void Target(Entity2 target)
        {
            AddCount(target, 1);
        }

        public static void Untarget(Entity2 target)
        {
            // Lowers the count by one. AddCount clamps at zero, so an extra Untarget leaves 0, not
            // -1.
            AddCount(target, -1);
        }

        static void AddCount(Entity2 target, int delta)
        {
            AgentTracker.TargetFilter filter = new AgentTracker.TargetFilter();
            filter.inTarget = target;
            // FindIndex returns -1 for an entity never added, and then the call changes nothing.
            int index = entries.FindIndex(filter.Matches);
            if (index >= 0)
            {
                AgentTracker.Info info = entries[index];
                // Example: cnt 0 with delta -1 gives Max(0, -1) = 0.
                info.cnt = Mathf.Max(0, info.cnt + delta);
                // The write-back is needed because info is a copy of the struct in the list.
                entries[index] = info;
            }
        }

        /// <summary>
        /// Turns target finding on or off.
        /// </summary>
        public static void SetEnabled(bool on)
        {
            enabled = on;
        }

        /// <summary>
        /// The nearest living entity not of the given team, with its distance; null, and the
        /// largest distance, when there is none or finding is off.
        /// </summary>
        public static Entity2 FindNearestEnemy(Vector3 position, ECampIndex team, out float distance)
        {
            // distance is set before the enabled check, so even a disabled search leaves it at
            // float.MaxValue for the caller.
            distance = float.MaxValue;
            Entity2 nearest = null;
            if (!enabled)
            {
                return null;
            }
            foreach (AgentTracker.Info info in entries)
            {
                Entity2 entity = info.entity;
                // Dead entities and those whose pawn is on the given team are skipped; the target
                // count plays no part.
                if (!entity.IsAlive() || entity.GetPawn().Team == team)
                {
                    continue;
                }
                float d = Vector3.Distance(position, entity.GetPosition());
                // Strict less-than keeps the earlier entry on ties: of two enemies both 5 units
                // away, the one earlier in the list is returned.
                if (d < distance)
                {
                    distance = d;
                    nearest = entity;
                }
            }
            return nearest;
        }
    }
}
namespace Gameplay {
    public partial struct NodeKey : ObClassBase
    {
        /// <summary>
        /// Stored unsigned; FromValue and HashOf convert with casts.
        /// </summary>
        private uint value;

        /// <summary>
        /// Wraps a raw table value.
        /// </summary>
        public static NodeKey FromValue(int a)
        {
            NodeKey r;
            // In an unchecked context a negative input wraps: FromValue(-1) stores 4294967295, and
            // HashOf turns it back into -1.
            r.value = (uint)a;
            return r;
        }

        /// <summary>
        /// Two values are equal when they wrap the same raw value.
        /// </summary>
        public static bool AreEqual(NodeKey a, NodeKey b)
        {
            return a.value == b.value;
        }

        /// <summary>
        /// The hash is the raw value, matching AreEqual.
        /// </summary>
        public static int HashOf(NodeKey a)
        {
            return (int)a.value;
        }
        public static NodeKey Key00 = FromValue(ConstantTable.ayn(41286));
        public static NodeKey Key01 = FromValue(ConstantTable.ayn(41290));
        public static NodeKey Key02 = FromValue(ConstantTable.ayn(41294));
        public static NodeKey Key03 = FromValue(ConstantTable.ayn(41298));
        public static NodeKey Key04 = FromValue(ConstantTable.ayn(41302));
        public static NodeKey Key05 = FromValue(ConstantTable.ayn(41306));
        public static NodeKey Key06 = FromValue(ConstantTable.ayn(41310));
        public static NodeKey Key07 = FromValue(ConstantTable.ayn(41314));
        public static NodeKey Key08 = FromValue(ConstantTable.ayn(41318));
        public static NodeKey Key09 = FromValue(ConstantTable.ayn(41322));
        public static NodeKey Key10 = FromValue(ConstantTable.ayn(41326));
        public static NodeKey Key11 = FromValue(ConstantTable.ayn(41330));
        public static NodeKey Key12 = FromValue(ConstantTable.ayn(41334));
        public static NodeKey Key13 = FromValue(ConstantTable.ayn(41338));
        public static NodeKey Key14 = FromValue(ConstantTable.ayn(41342));
    }
}
namespace Gameplay {
    public sealed class NodeState : ObClassBase
    {
        Entity2 owner;
        /// <summary>
        /// score and limit take their starting values from ConstantTable.nif each time a NodeState
        /// is constructed.
        /// </summary>
        public float score = ConstantTable.nif(((41422)));
        Vector3 position;
        NodeKey key;
        Vector3 offset;
        public float limit = ConstantTable.nif(((41426)));
        /// <summary>
        /// The BitArray length comes from the table at construction; indexing past it throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        System.Collections.BitArray flags = new System.Collections.BitArray((ConstantTable.ayn(41430)));
        public Entity2 target;
        public float cost;
        public bool visited;
    }
}
namespace Gameplay {
    public sealed class NodeStore : ObClassBase
    {
        /// <summary>
        /// The comparer routes key equality and hashing through NodeKey.AreEqual and HashOf, so
        /// lookups compare raw values instead of taking the default ValueType path.
        /// </summary>
        System.Collections.Generic.Dictionary<NodeKey, NodeState> nodes = new System.Collections.Generic.Dictionary<NodeKey, NodeState>(NodeKeyComparer.Default);
        public NodeStore(Entity2 a)
        {
        }
    }
}
namespace Gameplay {
    public sealed class StateCache : ObClassBase
    {
        public StateCache()
        {
        }
        /// <summary>
        /// The queue is static, so every StateCache shares one pool of NodeState objects.
        /// </summary>
        static System.Collections.Generic.Queue<NodeState> pool = new System.Collections.Generic.Queue<NodeState>();
    }
}
namespace Gameplay {
    public sealed class NodeKeyComparer : ObClassBase, System.Collections.Generic.IEqualityComparer<NodeKey>
    {
        public NodeKeyComparer()
        {
        }
		/// <summary>
		/// The comparer holds no state, so one shared instance serves every dictionary.
		/// </summary>
		public static readonly NodeKeyComparer Default = new NodeKeyComparer();
        public bool Equals(NodeKey x, NodeKey y)
        {
            return NodeKey.AreEqual(x, y);
        }
        public int GetHashCode(NodeKey x)
        {
            return NodeKey.HashOf(x);
        }
    }
}
namespace Gameplay {
    public sealed class PathBuilder : ObClassBase
    {
        public PathBuilder()
        {
        }

        /// <summary>
        /// Orders ray hits nearest first.
        /// </summary>
        public static int CompareHitDistance(RaycastHit a, RaycastHit b)
        {
            // Suits Array.Sort over RaycastHit arrays such as Physics.RaycastAll returns, whose
            // order is not guaranteed. Hits at 3 and 1 give a positive result, so the hit at 1
            // sorts first.
            return a.distance.CompareTo(b.distance);
        }
    }
}
namespace Gameplay {
    public partial struct TileKey : ObClassBase
    {
        private uint value;

        /// <summary>
        /// Wraps a raw table value.
        /// </summary>
        public static TileKey FromValue(int a)
        {
            TileKey r;
            // Same unsigned cast as NodeKey.FromValue, with the same wrap for negative input.
            r.value = (uint)a;
            return r;
        }
        public static TileKey Tile00 = FromValue(ConstantTable.ayn(41482));
        public static TileKey Tile01 = FromValue(ConstantTable.ayn(41486));
    }
}
namespace Gameplay {
    public abstract partial class ActorBase : ObClassBase
    {
        Entity2 entity;
        public bool active;
        protected const float DefaultRange = 666;
        /// <summary>
        /// Shared by every actor: Observe treats anything farther than this from the eye as not
        /// visible.
        /// </summary>
        protected static float range = ConstantTable.nif(((41490)));
        public abstract void CreateRagdollObject();
        public abstract void UpdateActor();
        /// <summary>
        /// Each actor's memory of tracked entities; each subclass decides in UpdateActor what goes
        /// in it.
        /// </summary>
        protected System.Collections.Generic.List<ActorBase.ActorInfo> infos = new System.Collections.Generic.List<ActorBase.ActorInfo>();
        public ActorBase(Entity2 a)
        {
            entity = a;
        }

        /// <summary>
        /// The entity this actor belongs to.
        /// </summary>
        protected Entity2 GetEntity()
        {
            return entity;
        }

        /// <summary>
        /// Refreshes the memory of one tracked entity: whether it can be seen from here, and
        /// where and when it was last seen.
        /// </summary>
        protected void Observe(ActorBase.ActorInfo info)
        {
            // The ray starts at the observer's eye and aims at the target pawn's centre, so a
            // target whose centre is hidden behind ground counts as unseen.
            Vector3 eye = entity.GetPawn().GetEyePosition();
            Vector3 to = info.entity.GetPawn().CenterPosition - eye;
            // The ray stops at the target, so ground behind the target does not block it. && skips
            // the raycast when the target is already out of range: with a range of 20, a target 25
            // away is not visible and no ray is cast.
            info.visible = to.magnitude <= range && !Physics.Raycast(eye, to.normalized, to.magnitude, LayerMasks.GroundMask);
            // When the target is not visible, lastPosition and lastSeen keep their old values, so
            // they record the last sighting rather than the current state.
            if (info.visible)
            {
                info.lastPosition = info.entity.GetPosition();
                info.lastSeen = Time.time;
            }
            // Hostility is refreshed on every call, whether or not the entity was seen.
            info.hostile = !entity.InTeam(info.entity);
        }
        /// <summary>
        /// ActorInfo is a class, so Observe changes the instance held in infos directly and needs
        /// no write-back.
        /// </summary>
        public sealed class ActorInfo : ObClassBase
        {
            public Entity2 entity;
            public bool visible;
            public Vector3 lastPosition;
            /// <summary>
            /// Time.time of the last sighting; zero until the first one.
            /// </summary>
            public float lastSeen;
            public bool hostile;
            public bool tracked;
            public float threat;
        }
    }
}
namespace Gameplay {
    public sealed partial class PlayerActor : ActorBase
    {
        private Entity2 target;
        public PlayerActor(Entity2 a) : base(a)
        {
            // The constructor clears the behaviour's target and current function object, so a new
            // PlayerActor starts with nothing selected.
            GetEntity().Behavior.Target = null;
            {
                GetEntity().Behavior.SetCurrentFuncObj((IFuncObj)null);
            }
        }

        /// <summary>
        /// A player leaves no ragdoll of its own.
        /// </summary>
        public override void CreateRagdollObject()
        {
        }

        /// <summary>
        /// Keeps the memory of the player's current target up to date.
        /// </summary>
        public override void UpdateActor()
        {
            // The target is read afresh on every call, so a change made through Behavior.Target
            // shows on the next update.
            target = GetEntity().Behavior.Target;
            if (!active || target == null || !target.IsAlive())
            {
                // The memory is dropped whenever the actor is inactive or its target is missing or
                // dead, so a player keeps no record of past targets.
                infos.Clear();
                return;
            }
            // infos holds at most one entry here, at index 0. A different target replaces it with
            // a fresh record whose lastSeen starts at zero.
            if (infos.Count == 0 || infos[0].entity != target)
            {
                infos.Clear();
                ActorBase.ActorInfo info = new ActorBase.ActorInfo();
                info.entity = target;
                info.tracked = true;
                infos.Add(info);
            }
            Observe(infos[0]);
        }
    }
}
namespace Gameplay {
    public sealed partial class EnemyActor : ActorBase
    {
        float delay;
        float interval;
        static System.Comparison<ActorBase.ActorInfo> comparison;
        public EnemyActor(Entity2 a) : base(a)
        {
            interval = ConstantTable.nif(((42174)));
            delay = ConstantTable.nif(((42178)));
            // Starts with no target, as PlayerActor does.
            GetEntity().Behavior.Target = null;
        }

        /// <summary>
        /// An enemy's ragdoll is made by its pawn.
        /// </summary>
        public override void CreateRagdollObject()
        {
        }

        /// <summary>
        /// Keeps the memory of the entity's current target up to date, dropping entities that
        /// are gone.
        /// </summary>
        public override void UpdateActor()
        {
            // Pruning comes first and runs even when the actor is inactive, so records of dead
            // entities are cleared on every update.
            infos.RemoveAll(info => !info.entity.IsAlive());
            Entity2 target = GetEntity().Behavior.Target;
            // Unlike PlayerActor, an inactive actor or a missing target leaves the surviving
            // records in place.
            if (!active || target == null || !target.IsAlive())
            {
                return;
            }
            EnemyActor.EnemyFilter filter = new EnemyActor.EnemyFilter();
            filter.enemy = target;
            // Find returns the first record for the target, or null. Adding a record only when
            // none is found keeps this method from creating a second record for the same entity.
            ActorBase.ActorInfo info = infos.Find(filter.Matches);
            if (info == null)
            {
                info = new ActorBase.ActorInfo();
                info.entity = target;
                info.tracked = true;
                infos.Add(info);
            }
            // Only the current target is observed; other remembered entities keep their last
            // values until they die and are pruned.
            Observe(info);
        }
        sealed class EnemyMatch
        {
            internal ActorBase.ActorInfo inEnemy;
            public EnemyMatch()
            {
            }
            /// <summary>
            /// The three Match methods test the same thing: whether the info's entity is the same
            /// reference as inEnemy's entity.
            /// </summary>
            internal bool MatchFirst(ActorBase.ActorInfo info)
            {
                return info.entity == inEnemy.entity;
            }
            internal bool MatchSecond(ActorBase.ActorInfo info)
            {
                return info.entity == inEnemy.entity;
            }
            internal bool MatchThird(ActorBase.ActorInfo info)
            {
                return info.entity == inEnemy.entity;
            }
        }
        sealed class EnemyFilter
        {
            internal Entity2 enemy;
            public EnemyFilter()
            {
            }
            internal bool Matches(ActorBase.ActorInfo info)
            {
                return info.entity == enemy;
            }
        }
        sealed class PawnFilter
        {
            internal global::GameAI.AIPawn ai;
            public PawnFilter()
            {
            }
            internal bool Matches(ActorBase.ActorInfo info)
            {
                // Matches records whose entity is the pawn's PlayerEntity, compared with ==.
                return info.entity == ai.PlayerEntity;
            }
        }
    }
}
namespace Gameplay {
    sealed class SpawnHelper : ObClassBase
    {
    }
}
namespace Gameplay {
    public sealed class SquadUnit : ObClassBase
    {
        /// <summary>
        /// A fixed-size array whose length comes from ConstantTable.ayn when the SquadUnit is
        /// constructed.
        /// </summary>
        private ActorBase[] actors = new ActorBase[(ConstantTable.ayn(42194))];
        private Entity2 leader = null;
        private int index;
        private float timer;
    }
}
namespace Gameplay {
    public abstract class AbilityBase : ObClassBase
    {
        /// <summary>
        /// Each hook receives the entity it acts on, and subclasses must supply all three.
        /// </summary>
        protected abstract void OnEnter(Entity2 p0);
        protected abstract void OnExit(Entity2 p0);
        protected abstract void OnUpdate(Entity2 p0);
    }
}
namespace Gameplay {
    /// <summary>
    /// The constraint requires T to be an AbilityBase with a public parameterless constructor, so
    /// Instance can call new T().
    /// </summary>
    public abstract class Singleton<T> : AbilityBase where T : AbilityBase, new()
    {
        /// <summary>
        /// A static field in a generic type exists once per closed type, so
        /// Singleton&lt;MenuService&gt; and Singleton&lt;AudioService&gt; each hold their own
        /// instance.
        /// </summary>
        static T instance;
        [System.Runtime.CompilerServices.SpecialName]
        public static T Instance()
        {
            // The first call creates and stores the instance, and later calls return that same
            // one. The constructors stay public, so only code that goes through Instance() is sure
            // to share it.
            return ((Singleton<T>.instance == null)) ? ((Singleton<T>.instance = new T())) : (Singleton<T>.instance);
        }

        /// <summary>
        /// A service keeps no per-entity state, so entering, leaving and updating an entity
        /// asks nothing of it.
        /// </summary>
        protected override void OnEnter(Entity2 p0)
        {
        }

        protected override void OnExit(Entity2 p0)
        {
        }

        protected override void OnUpdate(Entity2 p0)
        {
        }
    }
}
namespace Gameplay {
    public sealed class ConfigHolder : ObClassBase
    {
        public ConfigHolder()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class MenuService : Singleton<MenuService>
    {
        /// <summary>
        /// MenuService.Instance() builds this on its first call; each service below works the same
        /// way, with its own instance.
        /// </summary>
        public MenuService()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class AudioService : Singleton<AudioService>
    {
        public AudioService()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class InputService : Singleton<InputService>
    {
        public InputService()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class SaveService : Singleton<SaveService>
    {
        public SaveService()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class NetService : Singleton<NetService>
    {
        public NetService()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service06 : Singleton<Service06>
    {
        public Service06()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service07 : Singleton<Service07>
    {
        public Service07()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service08 : Singleton<Service08>
    {
        public Service08()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service09 : Singleton<Service09>
    {
        public Service09()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service10 : Singleton<Service10>
    {
        public Service10()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service11 : Singleton<Service11>
    {
        public Service11()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service12 : Singleton<Service12>
    {
        public Service12()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service13 : Singleton<Service13>
    {
        public Service13()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service14 : Singleton<Service14>
    {
        public Service14()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service15 : Singleton<Service15>
    {
        public Service15()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service16 : Singleton<Service16>
    {
        public Service16()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service17 : Singleton<Service17>
    {
        public Service17()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service18 : Singleton<Service18>
    {
        public Service18()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service19 : Singleton<Service19>
    {
        public Service19()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service20 : Singleton<Service20>
    {
        public Service20()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service21 : Singleton<Service21>
    {
        public Service21()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service22 : Singleton<Service22>
    {
        public Service22()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service23 : Singleton<Service23>
    {
        public Service23()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service24 : Singleton<Service24>
    {
        public Service24()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service25 : Singleton<Service25>
    {
        public Service25()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service26 : Singleton<Service26>
    {
        public Service26()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service27 : Singleton<Service27>
    {
        public Service27()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service28 : Singleton<Service28>
    {
        public Service28()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service29 : Singleton<Service29>
    {
        public Service29()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service30 : Singleton<Service30>
    {
        public Service30()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service31 : Singleton<Service31>
    {
        public Service31()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service32 : Singleton<Service32>
    {
        public Service32()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service33 : Singleton<Service33>
    {
        public Service33()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service34 : Singleton<Service34>
    {
        public Service34()
        {
        }
    }
}
namespace Gameplay {
    public sealed partial class Service35 : Singleton<Service35>
    {
        public Service35()
        {
        }
    }
}
namespace Gameplay {
    public sealed class AnimController : ObClassBase
    {
        AnimBehaviourBase behaviour;
        /// <summary>
        /// Setting this to null makes the next Current() search the owner's model again.
        /// </summary>
        public Animation CachedAnim {
			get { return cachedAnim; }
			set { cachedAnim = value; }
		}
		Animation cachedAnim;
        Entity2 owner;
        PhaseKind2 phase;
        /// <summary>
        /// The Time.time until which locomotion must not override the playing clip. 0 lets
        /// locomotion take over at once, and float.MaxValue holds a looping request indefinitely.
        /// </summary>
        float oneShotEnd;
        /// <summary>
        /// Name of the locomotion clip Tick last started, or null after Play, so an unchanged
        /// choice is not faded in again every frame.
        /// </summary>
        string locomotion;

        public AnimController(Entity2 owner, Animation anim)
        {
            this.owner = owner;
            cachedAnim = anim;
        }

        /// <summary>
        /// The animation to drive: the cached one, or, after the pawn swapped its model, the one
        /// now under the pawn.
        /// </summary>
        Animation Current()
        {
            // Unity's == also treats a destroyed component as null, so a model swap that destroyed
            // the old Animation leads here.
            if (cachedAnim == null && owner.CachedGO != null)
            {
                // GetComponentInChildren checks the object itself and then its children, skipping
                // inactive objects without includeInactive. If nothing is found, the cache stays
                // null and the search repeats on the next call.
                cachedAnim = owner.CachedGO.GetComponentInChildren<Animation>();
                // Writing back keeps the owner's cached animation and this controller pointing at
                // the same component.
                owner.CachedAnim = cachedAnim;
            }
            return cachedAnim;
        }

        /// <summary>
        /// Fades a clip in and holds off the walk cycle until it has played once; returns its
        /// length in seconds, 1 for a clip the model lacks, which then plays nothing.
        /// </summary>
        public float Play(string name, float fade, bool loop)
        {
            Animation anim = Current();
            if (anim == null || string.IsNullOrEmpty(name) || anim[name] == null)
            {
                return 1f;
            }
            // ClampForever holds the last frame of a one-shot clip instead of letting it stop.
            anim[name].wrapMode = loop ? WrapMode.Loop : WrapMode.ClampForever;
            anim.CrossFade(name, fade);
            // Gives the length in seconds at the clip's speed, with speed clamped to at least
            // 0.01: a 2 s clip at speed 0.5 gives 4 s, and speed 0 gives 200 s.
            float length = anim[name].length / Mathf.Max(anim[name].speed, 0.01f);
            // A looping clip sets no hold, so the next Tick may replace it with locomotion unless
            // Tick itself started it.
            oneShotEnd = loop ? 0f : Time.time + length;
            // Clearing locomotion forces the next locomotion choice to fade in, even if it matches
            // the last one.
            locomotion = null;
            return length;
        }

        /// <summary>
        /// Each frame: plays a clip asked for on the blackboard, otherwise keeps idle, walk or
        /// run going to match the agent's speed, unless a one-shot clip, the birth clip or death
        /// holds the model.
        /// </summary>
        public void Tick()
        {
            Animation anim = Current();
            if (anim == null)
            {
                return;
            }
            EntityState.EntityStateInput request = owner.Behavior.ViewState;
            if (request.AnimRequested && !string.IsNullOrEmpty(request.AnimName))
            {
                request.AnimRequested = false;
                Play(request.AnimName, request.AnimFadeTime, request.AnimLoop);
                // A looping request holds the model until some later Play resets oneShotEnd.
                if (request.AnimLoop)
                {
                    oneShotEnd = float.MaxValue;
                }
                // Returning here leaves the frame to the requested clip; locomotion is not
                // evaluated.
                return;
            }
            // Locomotion waits while a one-shot clip is within its timed length or the clip named
            // "Take 001" is playing.
            if (Time.time < oneShotEnd || anim.IsPlaying("Take 001"))
            {
                return;
            }
            GameBase.PawnBase pawn = owner.GetPawn();
            ActorAnimationSet set = owner.GetAnimSet();
            if (pawn == null || pawn.Dead || set == null)
            {
                return;
            }
            // A missing or disabled agent counts as standing still, which picks idle.
            float speed = owner.CachedNav != null && owner.CachedNav.enabled ? owner.CachedNav.velocity.magnitude : 0f;
            string name;
            // Example: with WalkSpeed 2, speeds under 0.1 pick idle, speeds up to 2.2 pick walk,
            // and speeds above 2.2 pick run.
            if (speed < 0.1f)
            {
                name = set.GetIdleAnimName();
            }
            else if (speed > owner.Behavior.Speeds.WalkSpeed * 1.1f)
            {
                name = set.GetRunAnimName();
            }
            else
            {
                name = set.GetWalkAnimName();
            }
            // A clip the set names but the model lacks is skipped without updating locomotion, so
            // the current clip keeps playing and the check repeats next frame.
            if (name != locomotion && anim[name] != null)
            {
                anim[name].wrapMode = WrapMode.Loop;
                anim.CrossFade(name, 0.2f);
                locomotion = name;
            }
        }
    }
}
namespace Gameplay {
    public partial struct PhaseKind : ObClassBase
    {
        int value;

        /// <summary>
        /// Wraps a raw table value.
        /// </summary>
        public static PhaseKind FromValue(int a)
        {
            PhaseKind r;
            r.value = a;
            return r;
        }
        /// <summary>
        /// Same result as FromValue: value holds the given number.
        /// </summary>
        public PhaseKind(int a)
        {
            value = a;
        }
        public static PhaseKind Normal = FromValue(ConstantTable.ayn(42838));
        public static PhaseKind InTurret = FromValue(ConstantTable.ayn(42842));
        public static PhaseKind LastShot2 = FromValue(ConstantTable.ayn(42846));
    }
}
namespace Gameplay {
    public sealed class GameGlobals : ObClassBase
    {
        /// <summary>
        /// Process-wide statics. Player starts null and Session is set to null explicitly, so
        /// readers must handle null until something assigns them.
        /// </summary>
        public static PlayerModule Player;
        public static PlayerStatusHandler Session = null;
    }
}
