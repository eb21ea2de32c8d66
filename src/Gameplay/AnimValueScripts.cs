/*
 * Defines PhaseKind2, a uint-backed value type with 27 named constants, a family of animation
 * behaviour classes built on AnimBehaviourBase, and the animation-name sets built on
 * ActorAnimationSet. AnimBehaviourBase stores the Animation and Entity2 given to its constructor
 * and keeps an ActionBase cache keyed by exact Type; every behaviour class here only forwards
 * those two arguments. AnimationSetBase answers every name request through Pick, which probes the
 * entity's cached Animation for candidate clip names in order. Its Create factory binds a new
 * AnimationSet21 to the entity and its Behavior whatever kind is passed. The numbered sets other
 * than AnimationSet33 derive from AnimationSetBase, some through AnimationSet09, 11, 18 or 21.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
// ReSharper disable Unity.PerformanceCriticalCodeInvocation

// ReSharper disable Unity.PerformanceCriticalCodeInvocation

// ReSharper disable Unity.PerformanceCriticalCodeInvocation

// ReSharper disable Unity.PerformanceCriticalCodeInvocation

namespace Gameplay
{
    public partial struct PhaseKind2 : ObClassBase
    {
        /// <summary>
        /// The only state; a default PhaseKind2 holds 0, the same value as Kind01.
        /// </summary>
        private uint value;

        /// <summary>
        /// Wraps a raw table value.
        /// </summary>
        public static PhaseKind2 FromValue(int a)
        {
            // Assigning the single field fully initialises the local, so no constructor call is
            // needed before returning it.
            PhaseKind2 r;
            // The int is reinterpreted as uint without a range check: in an unchecked context
            // FromValue(-1) stores 4294967295, while a checked build throws OverflowException
            // instead.
            r.value = (uint)a;
            return r;
        }
        /// <summary>
        /// Each KindNN wraps NN minus one, so Kind01 is 0 and Kind27 is 26.
        /// </summary>
        public static PhaseKind2 Kind01 = FromValue(0);
        public static PhaseKind2 Kind02 = FromValue(1);
        public static PhaseKind2 Kind03 = FromValue(2);
        public static PhaseKind2 Kind04 = FromValue(3);
        public static PhaseKind2 Kind05 = FromValue(4);
        public static PhaseKind2 Kind06 = FromValue(5);
        public static PhaseKind2 Kind07 = FromValue(6);
        public static PhaseKind2 Kind08 = FromValue(7);
        public static PhaseKind2 Kind09 = FromValue(8);
        public static PhaseKind2 Kind10 = FromValue(9);
        public static PhaseKind2 Kind11 = FromValue(10);
        public static PhaseKind2 Kind12 = FromValue(11);
        public static PhaseKind2 Kind13 = FromValue(12);
        public static PhaseKind2 Kind14 = FromValue(13);
        public static PhaseKind2 Kind15 = FromValue(14);
        public static PhaseKind2 Kind16 = FromValue(15);
        public static PhaseKind2 Kind17 = FromValue(16);
        public static PhaseKind2 Kind18 = FromValue(17);
        public static PhaseKind2 Kind19 = FromValue(18);
        public static PhaseKind2 Kind20 = FromValue(19);
        public static PhaseKind2 Kind21 = FromValue(20);
        public static PhaseKind2 Kind22 = FromValue(21);
        public static PhaseKind2 Kind23 = FromValue(22);
        public static PhaseKind2 Kind24 = FromValue(23);
        public static PhaseKind2 Kind25 = FromValue(24);
        public static PhaseKind2 Kind26 = FromValue(25);
        public static PhaseKind2 Kind27 = FromValue(26);
    }

    /// <summary>
    /// 关键动画名称的识别符，以及它们的FMS逻辑对象的构造映射表
    /// </summary>
    public abstract class AnimBehaviourBase : ObClassBase
    {
        /// <summary>
        /// Both arguments are stored as given with no null checks; subclasses reach them through
        /// the protected CharAnimation and Actor fields.
        /// </summary>
        public AnimBehaviourBase(Animation a, Entity2 b)
        {
            CharAnimation = a;
            Actor = b;
        }


/// <summary>
/// Compares Type objects with ==, so a cache keyed by it matches only the exact runtime type, never
/// a base or derived type.
/// </summary>
public class TypeComparer : IEqualityComparer<Type>
        {
            public bool Equals(Type x, Type y)
            {
                return x == y;
            }

            public int GetHashCode(Type x)
            {
                return x.GetHashCode();
            }

            /// <summary>
            /// Holds no state, so this one shared instance serves every dictionary that uses it.
            /// </summary>
            public static readonly TypeComparer Instance = new TypeComparer();
        }

        /// <summary>
        /// Holds at most one ActionBase per Type for each AnimBehaviourBase; Dictionary.Add with a
        /// Type already present throws ArgumentException, while the indexer replaces the entry.
        /// </summary>
        protected Dictionary<Type , ActionBase> BehaviourCache = new Dictionary<Type, ActionBase>(TypeComparer.Instance);

        /// <summary>
        /// The Animation handed to the constructor, kept separately from Actor.
        /// </summary>
        protected Animation CharAnimation;
        /// <summary>
        /// Protected and settable by subclasses, unlike curMS, curWS and DeathState below.
        /// </summary>
        protected ActionBase CurrentBehaviour;
        protected Entity2 Actor;

        private ActionBase __curMS;
        private ActionBase __curWS;
        private ActionBase __deathState;

        /// <summary>
        /// Anyone can read these, but the private setters mean only AnimBehaviourBase's own code
        /// can change curMS, curWS and DeathState, not its subclasses.
        /// </summary>
        public ActionBase curMS { get { return __curMS; } private set { __curMS = value; } }
        public ActionBase curWS { get { return __curWS; } private set { __curWS = value; } }
        public ActionBase DeathState { get { return __deathState; } private set { __deathState = value; } }
    }

    #region 角色携带武器并进入移动站位的顶级模拟器

    /// <summary>
    /// Left unsealed so ExtendedGenericAnimBehaviour can derive from it; it adds nothing beyond
    /// forwarding its arguments.
    /// </summary>
    public class GenericAnimBehaviour : AnimBehaviourBase
    {
        public GenericAnimBehaviour(Animation a, Entity2 b) : base(a, b)
        {
        }

    }

    #endregion

    #region 角色恢复自由状态后的动作模拟器

    /// <summary>
    /// 所有的自由状态下都要公用的动作切换系统
    /// 只负责处理受击动作，连招动作，特殊技动作的切换
    /// 不在自由状态下的动作不参与
    /// </summary>

    public sealed class AnimBehaviour01 : AnimBehaviourBase
    {
        /// <summary>
        /// Like every numbered behaviour below, it takes the same two arguments and forwards them
        /// unchanged to AnimBehaviourBase.
        /// </summary>
        public AnimBehaviour01(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色在无武器状态下的整体动作模拟

    /// <summary>
    /// 赤手空拳的模拟器
    /// </summary>

    public sealed class ExtendedGenericAnimBehaviour : GenericAnimBehaviour
    {
        /// <summary>
        /// Reaches AnimBehaviourBase through GenericAnimBehaviour, so construction passes through
        /// both forwarding constructors.
        /// </summary>
        public ExtendedGenericAnimBehaviour(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色携杖在攻击状态的整体动作模拟

    public sealed class AnimBehaviour02 : AnimBehaviourBase
    {
        public AnimBehaviour02(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色携剑状态下的整体动作模拟

    public sealed class AnimBehaviour03 : AnimBehaviourBase
    {
        public AnimBehaviour03(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色携斧状态下的整体动作模拟

    public sealed class AnimBehaviour04 : AnimBehaviourBase
    {
        public AnimBehaviour04(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色携火枪状态下的整体动作模拟

    public sealed class AnimBehaviour05 : AnimBehaviourBase
    {
        public AnimBehaviour05(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色携带步枪/狙击枪状态下的整体动作模拟

    public sealed class AnimBehaviour06 : AnimBehaviourBase
    {
        public AnimBehaviour06(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色原地受击的整体动作模拟

    public sealed class AnimBehaviour07 : AnimBehaviourBase
    {
        public AnimBehaviour07(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色在畏惧状态下的整体动作模拟

    /// <summary>
    /// 用于兼容
    /// </summary>
    public sealed class AnimBehaviour08 : AnimBehaviourBase
    {
        public AnimBehaviour08(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色在帮派死亡状态下的整体动作模拟

    public sealed class AnimBehaviour09 : AnimBehaviourBase
    {
        public AnimBehaviour09(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色在闪躲条件下的整体动作模拟

    public sealed class AnimBehaviour10 : AnimBehaviourBase
    {
        public AnimBehaviour10(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色在持盾条件下的挡格动作模拟

    public sealed class AnimBehaviour11 : AnimBehaviourBase
    {
        public AnimBehaviour11(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色在蓄力状态下的整体动作模拟

    public sealed class AnimBehaviour12 : AnimBehaviourBase
    {
        public AnimBehaviour12(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色在死亡下落过程中的整体动作模拟

    public sealed class AnimBehaviour13 : AnimBehaviourBase
    {
        public AnimBehaviour13(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色在死亡状态且已经躺到平面上的整体动作模拟

    public sealed class AnimBehaviour14 : AnimBehaviourBase
    {
        public AnimBehaviour14(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色灵魂出窍拎拿后的整体动作模拟

    public sealed class AnimBehaviour15 : AnimBehaviourBase
    {
        public AnimBehaviour15(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色灵魂出窍复活时的整体动作模拟

    public sealed class AnimBehaviour16 : AnimBehaviourBase
    {
        public AnimBehaviour16(Animation a, Entity2 b) : base(a, b)
        {
        }

    }

    #endregion

    #region 角色恢复自由躯体

    public sealed class AnimBehaviour17 : AnimBehaviourBase
    {
        public AnimBehaviour17(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色在沉睡状态下的整体动作模拟

    public sealed class AnimBehaviour18 : AnimBehaviourBase
    {
        public AnimBehaviour18(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

	#region 角色在状态下的整体动作模拟，同时可以连击

	public sealed class AnimBehaviour19 : AnimBehaviourBase
    {
        public AnimBehaviour19(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion
  #region 角色在状态下的整体动作模拟，同时移动范围增加
	public sealed class AnimBehaviour20 : AnimBehaviourBase
    {
        public AnimBehaviour20(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

	#region 角色在速度状态下的整体动作模拟，同时可以连击

	public sealed class AnimBehaviour21 : AnimBehaviourBase
    {
        public AnimBehaviour21(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion
	#region 角色在状态下的整体动作模拟，app错帧

	public sealed class AnimBehaviour22 : AnimBehaviourBase
    {
        public AnimBehaviour22(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色在状态下的整体动作模拟，可以随意移动

    public sealed class AnimBehaviour23 : AnimBehaviourBase
    {
        public AnimBehaviour23(Animation a, Entity2 b) : base(a, b)
        {
        }
    }

    #endregion

    #region 角色在状态下的整体动作模拟，使用火球术
    public sealed class AnimBehaviour24 : AnimBehaviourBase
    {
        public AnimBehaviour24(Animation a, Entity2 b) : base(a, b)
        {
        }
    }
    #endregion

    #region 关键动画名字

    /// <summary>
    /// 一些可以直接在PPT中直接用于CrossFade的动画名字
    /// </summary>
    public abstract class ActorAnimationSet : ObClassBase
    {
        /// <summary>
        /// Set by AnimationSetBase.Create to the entity whose names are resolved; Pick reads its
        /// CachedAnim.
        /// </summary>
        protected Entity2 Actor;
        /// <summary>
        /// Create fills this from the entity's Behavior.
        /// </summary>
        protected EntityState Owner;

        /// <summary>
        /// 休息状态的整体状态
        /// </summary>
        /// <returns></returns>
        public abstract string GetIdleAnimName();

        /// <summary>
        /// AnimationSetBase's override ignores both arguments and returns the same name for every
        /// state.
        /// </summary>
        public abstract string GetAttackAnimName(LayerMaskValue mdlState, RegionKind paceFly);

        public abstract string GetWalkAnimName();

        /// <summary>
        /// 基本的部位方向和应激高度的受击动画
        /// </summary>
        /// <param name="hb">受击部位</param>
        /// <param name="rearCalc">是否采用后方或前方的统一检索应激动画</param>
        /// <param name="paceFly">腾飞高度应激状态</param>
        /// <param name="doLocate">不同的大部位对应的动画列表中的切换应激状态</param>
        /// <returns></returns>
        public abstract string GetHitAnimName(HitBoxPos hb, bool rearCalc, EntityTag paceFly, bool doLocate);

        public abstract string GetDeathAnimName();

        public abstract string GetSpawnAnimName();

        /// <summary>
        /// AnimationSetBase answers this with the idle name.
        /// </summary>
        public abstract string __n988af319139bfea146ca2abd();

        public abstract string GetStunAnimName();

        public abstract string GetRunAnimName();

        /// <summary>
        /// AnimationSetBase ignores mdlState and answers with the idle name; JumpSpitBehaviour
        /// queues its result after a volley.
        /// </summary>
        public abstract string __n7a53cc5deb60512f3dacacc7(LayerMaskValue mdlState);
    }

    public abstract class AnimationSetBase : ActorAnimationSet
    {
        /// <summary>
        /// Protected, so instances come from Create or from the derived sets.
        /// </summary>
        protected AnimationSetBase()
        {
        }

        /// <summary>
        /// The set an entity of the given kind uses: the FBX creature names for AI pawns.
        /// </summary>
        public static ActorAnimationSet Create(Entity2 entity, ItemKind kind)
        {
            // The kind argument plays no part: every call builds an AnimationSet21, the class that
            // AnimationSet20 and AnimationSet27 also extend.
            AnimationSetBase set = new AnimationSet21();
            // Actor and Owner are assigned only after construction, so they are still null inside
            // the set's constructor; a null entity is stored here and then throws
            // NullReferenceException at entity.Behavior.
            set.Actor = entity;
            set.Owner = entity.Behavior;
            return set;
        }

        /// <summary>
        /// The first of the names that is a clip on the entity's animation, else the first name,
        /// so a model that lacks the clip simply plays nothing.
        /// </summary>
        protected string Pick(params string[] names)
        {
            // With no actor or no cached Animation there is nothing to probe, so the loop is
            // skipped and names[0] comes back.
            Animation anim = Actor != null ? Actor.CachedAnim : null;
            if (anim != null)
            {
                foreach (string name in names)
                {
                    // GetClip returns null for a name the Animation lacks, so argument order is
                    // order of preference: on a model with only an "Idle" clip, Pick("idle",
                    // "Idle") returns "Idle".
                    if (anim.GetClip(name) != null)
                    {
                        return name;
                    }
                }
            }
            // Every caller in this class passes at least one name; an empty array would throw
            // IndexOutOfRangeException here. On a model with neither idle spelling the idle lookup
            // still returns "idle".
            return names[0];
        }

        public override string GetIdleAnimName()
        {
            return Pick("idle", "Idle");
        }

        public override string GetAttackAnimName(LayerMaskValue mdlState, RegionKind paceFly)
        {
            // Tries "attack", then "atk01", then "Attack"; mdlState and paceFly do not change the
            // result.
            return Pick("attack", "atk01", "Attack");
        }

        public override string GetWalkAnimName()
        {
            // Falls back to the run clip when the model has no walk clip, and GetRunAnimName falls
            // back the other way.
            return Pick("walk", "run");
        }

        public override string GetHitAnimName(HitBoxPos hb, bool rearCalc, EntityTag paceFly, bool doLocate)
        {
            // None of the four parameters affects the choice; every hit maps to the same clip.
            return Pick("hit", "Hit");
        }

        public override string GetDeathAnimName()
        {
            // Three spellings are probed in order, ending with "Die".
            return Pick("die", "death", "Die");
        }

        /// <summary>
        /// The birth clip every AI model carries.
        /// </summary>
        public override string GetSpawnAnimName()
        {
            // With one candidate, Pick returns "Take 001" whether or not the clip exists.
            return Pick("Take 001");
        }

        public override string __n988af319139bfea146ca2abd()
        {
            // Shares the idle lookup, so it follows the same clip fallback.
            return GetIdleAnimName();
        }

        public override string GetStunAnimName()
        {
            // A model without a stun clip reuses its hit clip.
            return Pick("stun", "hit");
        }

        public override string GetRunAnimName()
        {
            return Pick("run", "walk");
        }

        /// <summary>
        /// The stance idle played after an attack.
        /// </summary>
        public override string __n7a53cc5deb60512f3dacacc7(LayerMaskValue mdlState)
        {
            // Returns the idle name for every mdlState, so a queued post-attack crossfade lands on
            // the idle clip.
            return GetIdleAnimName();
        }
    }

    #endregion

    #region 武器的动画名字

    public sealed partial class AnimationSet01 : AnimationSetBase
    {

        #region 动画名字函数
        #endregion
    }

    //玩家使用武器二的动画
    public sealed partial class AnimationSet02 : AnimationSetBase
    {
        #region 动画名字

        #endregion

    }

    public sealed partial class AnimationSet03 : AnimationSetBase
    {
        #region 动画名称

        #endregion

    }

    public sealed partial class AnimationSet04 : AnimationSetBase
    {
        #region 动画名称

        #endregion

    }

    public sealed partial class AnimationSet05 : AnimationSetBase
    {
        #region 动画名称

        #endregion
    }

    public sealed partial class AnimationSet06 : AnimationSetBase
    {
        #region 动画名称

        #endregion
    }

    public sealed partial class AnimationSet07 : AnimationSetBase
    {
        #region 动画名称

        #endregion

    }

    /// <summary>
    /// 这是AIs玩家的动画名字
    /// </summary>
    public sealed partial class AnimationSet08 : AnimationSetBase
    {
        #region 动画名称

        #endregion

    }

    #endregion

    #region 生物的动画名字

    //这是BOSS玩家动画类
    public partial class AnimationSet09 : AnimationSetBase
    {
        #region 动画名称

        #endregion

    }

    /// <summary>
    /// 小喷火龙的动画名字
    /// </summary>
    public sealed partial class AnimationSet10 : AnimationSet09
    {
        #region 动画名称

        #endregion

    }

    /// <summary>
    /// 狂暴小龙的动画名字
    /// </summary>
    public partial class AnimationSet11 : AnimationSetBase
    {
        #region 动画名称

        #endregion

    }

    /// <summary>
    /// 大龙的动画名字
    /// </summary>
    public sealed partial class AnimationSet12 : AnimationSet11
    {
        #region 动画名称

        #endregion

    }

    /// <summary>
    /// 小丑鱼的动画名称
    /// </summary>
    public sealed partial class AnimationSet13 : AnimationSetBase
    {

        #region 动画名称

        #endregion
    }

    /// <summary>
    /// 鸡尾蛇的动画名称
    /// </summary>
    public sealed partial class AnimationSet14 : AnimationSetBase
    {
        /// <summary>
        /// A private Entity2 reference kept by this set alongside the inherited Actor.
        /// </summary>
        private Entity2 __pCtlInst;

        #region 动画名称

        #endregion
    }

    public sealed partial class AnimationSet15 : AnimationSetBase
    {
        #region 动画名字

        #endregion

    }

    public sealed partial class AnimationSet16 : AnimationSetBase
    {
        #region 动画名字

        #endregion

    }

    public sealed partial class AnimationSet17 : AnimationSet18
    {
        #region 动画名称

        #endregion

    }

    public partial class AnimationSet18 : AnimationSetBase
    {
        #region 动画名称

        #endregion

    }

    public sealed partial class AnimationSet19 : AnimationSetBase
    {
        /// <summary>
        /// Typed to GameAI.AIlobster, the only set here holding that AI type.
        /// </summary>
        private GameAI.AIlobster __aiAttackClip;

        #region 动画名称

        #endregion

    }

    /// <summary>
    /// FBX生物动画的基类
    /// </summary>
    public sealed partial class AnimationSet20 : AnimationSet21
    {
        #region 动画名字

        #endregion

    }

    public partial class AnimationSet21 : AnimationSetBase
    {
        #region 动画名称

        #endregion
    }

    public sealed partial class AnimationSet22 : AnimationSetBase
    {
        #region 动画名字

        #endregion

    }

    public sealed partial class AnimationSet23 : AnimationSetBase
    {

        /// <summary>
        /// Four sets name a field __pl, each typed to a different GameAI class: AIassistantPlayer
        /// here, then AIPlayerEnemy, AIMercenary and AIPerformer.
        /// </summary>
        private GameAI.AIassistantPlayer __pl;

        #region 动画名字

        #endregion
    }

    /// <summary>
    /// 敌对玩家的动画名字
    /// </summary>
    public sealed partial class AnimationSet24 : AnimationSetBase
    {

        private GameAI.AIPlayerEnemy __pl;

        #region 动画名称

        #endregion
    }

    public sealed partial class AnimationSet25 : AnimationSetBase
    {
        #region 动画名字

        #endregion

    }

    /// <summary>
    /// 一剑八方的动画名称
    /// </summary>
    public sealed partial class AnimationSet26 : AnimationSetBase
    {
        #region 动画名称

        #endregion

    }

    /// <summary>
    /// 海螺人
    /// </summary>
    public sealed partial class AnimationSet27 : AnimationSet21
    {
        #region 动画名称

        #endregion

    }

    public sealed partial class AnimationSet28 : AnimationSetBase
    {
        /// <summary>
        /// The one set that holds a GameAI.AICommando.
        /// </summary>
        private GameAI.AICommando __commander;

        #region 动画名称

        #endregion

    }

    public sealed partial class AnimationSet29 : AnimationSetBase
    {
        #region 动画名称

        #endregion

    }

    public sealed partial class AnimationSet30 : AnimationSetBase
    {
        #region 动画名称

        #endregion

    }

    public sealed partial class AnimationSet31 : AnimationSetBase
    {
        private GameAI.AIMercenary __pl;
        #region 动画名称

        #endregion

    }

    /// <summary>
    /// 演出者动画名称
    /// </summary>
    public sealed partial class AnimationSet32 : AnimationSetBase
    {
        /// <summary>
        /// Typed to GameAI.AIPerformer. AnimationSet33, declared next, derives straight from
        /// ActorAnimationSet, so unlike every set above it gets none of the Pick-based names from
        /// AnimationSetBase.
        /// </summary>
        private GameAI.AIPerformer __pl;

        #region 动画名称

        #endregion

    }

    public sealed partial class AnimationSet33 : ActorAnimationSet
    {
        #region 动画名称

        #endregion
    }

    #endregion
}
