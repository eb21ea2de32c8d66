using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Gameplay {
  public partial struct StatId : ObClassBase {
    private uint val;

    /// <summary>
    /// Wraps a raw table value.
    /// </summary>
    public static StatId FromValue (int a) {
      StatId r;
      r.val = (uint)a;
      return r;
    }

    /// <summary>
    /// The raw value, which is also the stat's slot in a StateBlock.
    /// </summary>
    public static int ToValue (StatId a) {
      return (int)a.val;
    }

    public static StatId Stat01 = FromValue (ConstantTable.ayn (51726));
    public static StatId Stat02 = FromValue (ConstantTable.ayn (51730));
    public static StatId Stat03 = FromValue (ConstantTable.ayn (51734));
    public static StatId Stat04 = FromValue (ConstantTable.ayn (51738));
    public static StatId Stat05 = FromValue (ConstantTable.ayn (51742));
    public static StatId Stat06 = FromValue (ConstantTable.ayn (51746));
    public static StatId Stat07 = FromValue (ConstantTable.ayn (51750));
    public static StatId Stat08 = FromValue (ConstantTable.ayn (51754));
    public static StatId Stat09 = FromValue (ConstantTable.ayn (51758));
    public static StatId Stat10 = FromValue (ConstantTable.ayn (51762));
    public static StatId Stat11 = FromValue (ConstantTable.ayn (51766));
    public static StatId Stat12 = FromValue (ConstantTable.ayn (51770));
    public static StatId Stat13 = FromValue (ConstantTable.ayn (51774));
    public static StatId Stat14 = FromValue (ConstantTable.ayn (51778));
    public static StatId Stat15 = FromValue (ConstantTable.ayn (51782));
    public static StatId Stat16 = FromValue (ConstantTable.ayn (51786));
    public static StatId Stat17 = FromValue (ConstantTable.ayn (51790));
    public static StatId Stat18 = FromValue (ConstantTable.ayn (51794));
    public static StatId Stat19 = FromValue (ConstantTable.ayn (51798));
    public static StatId Stat20 = FromValue (ConstantTable.ayn (51802));
    public static StatId Stat21 = FromValue (ConstantTable.ayn (51806));
    public static StatId Stat22 = FromValue (ConstantTable.ayn (51810));
    public static StatId Stat23 = FromValue (ConstantTable.ayn (51814));
    public static StatId Stat24 = FromValue (ConstantTable.ayn (51818));
    public static StatId Stat25 = FromValue (ConstantTable.ayn (51822));
    public static StatId Stat26 = FromValue (ConstantTable.ayn (51826));
    public static StatId Stat27 = FromValue (ConstantTable.ayn (51830));
    public static StatId Stat28 = FromValue (ConstantTable.ayn (51834));
    public static StatId Stat29 = FromValue (ConstantTable.ayn (51838));
    public static StatId Stat30 = FromValue (ConstantTable.ayn (51842));
    public static StatId Stat31 = FromValue (ConstantTable.ayn (51846));
    public static StatId Stat32 = FromValue (ConstantTable.ayn (51850));
    public static StatId Stat33 = FromValue (ConstantTable.ayn (51854));
    public static StatId Stat34 = FromValue (ConstantTable.ayn (51858));
  }

  public sealed class StateBlock : ObClassBase {

    /// <summary>
    /// The array length comes from the last stat id, so a stat added after Stat34 needs this size
    /// updated or its slot will fall outside the array.
    /// </summary>
    private StateEntry[] entries = new StateEntry[StatId.ToValue (StatId.Stat34)];

    /// <summary>
    /// The entry of a stat, made on first use.
    /// </summary>
    private StateEntry Entry (StatId a) {
      int index = StatId.ToValue (a);
      if (entries[index] == null) {
        entries[index] = new StateEntry ();
        entries[index].stat = a;
      }
      return entries[index];
    }

    /// <summary>
    /// Sets a bool stat and stamps the time it was set.
    /// </summary>
    public void SetBool (StatId a, bool b) {
      StateEntry entry = Entry (a);
      entry.kind = ValueKind.Kind02;
      entry.boolValue = b;
      entry.timeValue = Time.time;
    }

    public void SetStatus (StatId a, bool b) { SetBool (a, b); }
    public void SetFlag (StatId a, bool b) { SetBool (a, b); }
    public void Set (StatId a, bool b) { SetBool (a, b); }
    public void SetValue (StatId a, bool b) { SetBool (a, b); }
    public void SetState (StatId a, bool b) { SetBool (a, b); }
    public void SetTrigger (StatId a) { SetBool (a, true); }

    /// <summary>
    /// A bool stat, or the given default when it was never set as a bool.
    /// </summary>
    public bool GetBoolOrDefault (StatId a, bool b) {
      StateEntry entry = entries[StatId.ToValue (a)];
      if (entry == null || !ValueKind.AreEqual (entry.kind, ValueKind.Kind02))
        return b;
      return entry.boolValue;
    }

    public bool GetBool (StatId a) { return GetBoolOrDefault (a, false); }
    public bool GetStatus (StatId a) { return GetBoolOrDefault (a, false); }

    /// <summary>
    /// Sets a target stat and returns its entry.
    /// </summary>
    public StateEntry SetTarget (StatId a, LayerMaskValue b) {
      StateEntry entry = Entry (a);
      entry.kind = ValueKind.Kind09;
      entry.targetValue = b;
      entry.timeValue = Time.time;
      return entry;
    }
  }

  public partial struct ValueKind : ObClassBase {
    private uint val;

    /// <summary>
    /// Wraps a raw table value.
    /// </summary>
    public static ValueKind FromValue (int a) {
      ValueKind r;
      r.val = (uint)a;
      return r;
    }

    /// <summary>
    /// Two values are equal when they wrap the same raw value.
    /// </summary>
    public static bool AreEqual (ValueKind a, ValueKind b) {
      return a.val == b.val;
    }

    public static bool AreNotEqual (ValueKind a, ValueKind b) {
      return a.val != b.val;
    }

    public static ValueKind Kind01 = FromValue (ConstantTable.ayn (51926));
    public static ValueKind Kind02 = FromValue (ConstantTable.ayn (51930));
    public static ValueKind Kind03 = FromValue (ConstantTable.ayn (51934));
    public static ValueKind Kind04 = FromValue (ConstantTable.ayn (51938));
    public static ValueKind Kind05 = FromValue (ConstantTable.ayn (51942));
    public static ValueKind Kind06 = FromValue (ConstantTable.ayn (51946));
    public static ValueKind Kind07 = FromValue (ConstantTable.ayn (51950));
    public static ValueKind Kind08 = FromValue (ConstantTable.ayn (51954));
    public static ValueKind Kind09 = FromValue (ConstantTable.ayn (51958));
  }

  public sealed class StateEntry : ObClassBase {
    public StatId stat;
    public ValueKind kind;

    public bool boolValue;
    public int intValue;
    public float floatValue;
    public string stringValue;
    public Vector3 vectorValue;
    public Entity2 entityValue;
    public NodeKey routeValue;
    public LayerMaskValue targetValue;

    public float timeValue;

    /// <summary>
    /// Two entries are equal only if they hold the same kind and the field picked by that kind
    /// matches; fields that belong to other kinds are ignored. Kinds that match none of the
    /// branches, and objects that are not a StateEntry, fall through to the last return.
    /// </summary>
    public override bool Equals (object o) {
      var other = o as StateEntry;
      if (other != null) {
        // A kind mismatch returns here before any value field is compared.
        if (ValueKind.AreNotEqual (kind, other.kind))
          return ConstantTable.ayn (51962) != 0;

        if (ValueKind.AreEqual (kind, ValueKind.Kind02)) return boolValue == other.boolValue;
        if (ValueKind.AreEqual (kind, ValueKind.Kind03)) return intValue == other.intValue;
        // Exact float equality: values that differ by rounding do not match.
        if (ValueKind.AreEqual (kind, ValueKind.Kind04)) return floatValue == other.floatValue;
        // C# == on strings compares contents, and two null strings are equal.
        if (ValueKind.AreEqual (kind, ValueKind.Kind05)) return stringValue == other.stringValue;
        // UnityEngine's Vector3 == allows a small tolerance, so vectors that are nearly the same
        // count as equal.
        if (ValueKind.AreEqual (kind, ValueKind.Kind06)) return vectorValue == other.vectorValue;
        // Entities are compared by reference, so two separate entity objects never match even when
        // their contents agree.
        if (ValueKind.AreEqual (kind, ValueKind.Kind07)) return ReferenceEquals (entityValue, other.entityValue);
        if (ValueKind.AreEqual (kind, ValueKind.Kind08)) return NodeKey.AreEqual (routeValue, other.routeValue);
        if (ValueKind.AreEqual (kind, ValueKind.Kind09)) return LayerMaskValue.AreEqual (targetValue, other.targetValue);
      }

      return ConstantTable.ayn (51966) != 0;
    }
  }

  public sealed class StateCache2 : ObClassBase {
    /// <summary>
    /// Static, like the queue, so the count and the pooled entries are shared by every caller.
    /// </summary>
    private static int inQueue = ConstantTable.ayn (51990);
    private static Queue<StateEntry> queue = new Queue<StateEntry> ();

    private delegate void Setter<T> (StateEntry state, T value);

    private static Setter<Entity2> setEntity;
    private static Setter<LayerMaskValue> setTarget;
    private static Setter<NodeKey> setRoute;
    private static Setter<bool> setBool;
    private static Setter<int> setInt;
    private static Setter<float> setFloat;
    private static Setter<string> setString;
    private static Setter<Vector3> setVector;
  }

  public abstract class AiBehavior : ObClassBase {
    MemoryStore memory;
    BehaviorKind type;

    public Entity2 entity { get; private set; }

    public bool Active { get; private set; }

    protected virtual float ScoreCurrent { get; set; }

    protected virtual float Cooldown { get; set; }

    /// <summary>
    /// Scores, cooldown and forgetRate all get their start values here. In the subclasses that
    /// share a cooldown, the Cooldown write goes to the static field, so building any new instance
    /// resets the cooldown for every instance of that class.
    /// </summary>
    protected AiBehavior (BehaviorKind a, Entity2 b) {
      type = a;

      entity = b;
     
      // ScoreCurrent and Cooldown are virtual and are set from the base constructor, so an
      // override runs before the subclass constructor body has run.
      ScoreCurrent = ConstantTable.nif (52186);
      Cooldown = ConstantTable.nif (52190);
      forgetRate = ConstantTable.ayn (52194);
    }

    public int forgetRate { get; protected set; }
    public float currentWeight { get; protected set; }

    protected float nextee { get; set; }


    public abstract void Tick ();

    public abstract void Blend (StateBlock p0, StateBlock p1);

    public abstract bool CanApply (StateBlock p0);

    public abstract bool IsFinished ();

    public abstract void Reset ();

    public abstract float GetScore ();

    public BehaviorKind Kind {
      get { return type; }
    }

    /// <summary>
    /// The brain that runs this behaviour.
    /// </summary>
    protected BrainController Brain {
      get { return entity.EntityBrain; }
    }

    /// <summary>
    /// The living target of the entity, or null.
    /// </summary>
    protected Entity2 Target {
      get {
        Entity2 target = entity.Behavior.Target;
        return target != null && target.IsAlive () ? target : null;
      }
    }

    /// <summary>
    /// Starts the behaviour afresh; it may not start again before its cooldown has passed.
    /// </summary>
    public void Activate () {
      Reset ();
      Active = true;
      nextee = Time.time + Cooldown;
    }

    public void Deactivate () {
      Active = false;
    }

    /// <summary>
    /// Whether the cooldown since the last start has passed.
    /// </summary>
    public bool IsReady {
      get { return Active || Time.time >= nextee; }
    }
  }

  sealed class NullBehavior : ObClassBase {
  }

  sealed partial class GuardBehavior : AiBehavior {

    /// <summary>
    /// Static, so every GuardBehavior reads and writes one cooldown: setting it on one character
    /// changes it for all. This replaces the base per-instance property.
    /// </summary>
    static float sharedCooldown;

    public GuardBehavior (Entity2 a) : base (BehaviorKind.gdu, a) {}

    protected override float Cooldown {
      get { return sharedCooldown; }
      set { sharedCooldown = value; }
    }

    /// <summary>
    /// Stands where it is, facing ahead, while nothing else is to be done.
    /// </summary>
    public override void Tick () {
      Brain.Halt ();
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return true;
    }

    public override bool IsFinished () {
      return false;
    }

    public override void Reset () {
    }

    public override float GetScore () {
      return 0.1f;
    }
  }

  sealed partial class PatrolBehavior : AiBehavior {

    public PatrolBehavior (Entity2 a) : base (BehaviorKind.gdx, a) {}

    bool walking;

    /// <summary>
    /// Walks to the wander point set on the blackboard (Stat27 with WanderPoint) while there is no target.
    /// </summary>
    public override void Tick () {
      if (!walking) {
        entity.Status.SetBool (StatId.Stat27, false);
        Brain.MoveTo (entity.Behavior.WanderPoint, entity.Behavior.Speeds.WalkSpeed);
        walking = true;
      }
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return Target == null;
    }

    public override bool IsFinished () {
      return walking && Brain.ReachedDestination ();
    }

    public override void Reset () {
      walking = false;
    }

    public override float GetScore () {
      return entity.Status.GetBool (StatId.Stat27) || walking ? 0.5f : 0f;
    }
  }

  sealed partial class ScanBehavior : AiBehavior {

    public ScanBehavior (Entity2 a) : base (BehaviorKind.gdz, a) {}

    /// <summary>
    /// Turns round on the spot to look for a target.
    /// </summary>
    public override void Tick () {
      Brain.Halt ();
      Brain.Face (entity.GetPosition () + Quaternion.Euler (0f, 90f, 0f) * entity.CachedTransform.forward);
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return Target == null;
    }

    public override bool IsFinished () {
      return Target != null;
    }

    public override void Reset () {
    }

    public override float GetScore () {
      return 0f;
    }
  }

  sealed partial class ChaseBehavior : AiBehavior {

    public ChaseBehavior (Entity2 a) : base (BehaviorKind.geb, a) {}

    /// <summary>
    /// Goes for the target and attacks it.
    /// </summary>
    public override void Tick () {
      Brain.Engage (Time.deltaTime);
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return Target != null;
    }

    public override bool IsFinished () {
      return Target == null;
    }

    public override void Reset () {
    }

    public override float GetScore () {
      return Target != null ? 1f : 0f;
    }
  }

  sealed partial class FlankBehavior : AiBehavior {

    /// <summary>
    /// Static cooldown shared by all FlankBehavior instances, the same way as in GuardBehavior.
    /// </summary>
    static float sharedCooldown;

    NodeKey node;

    public FlankBehavior (Entity2 a) : base (BehaviorKind.gea, a) {}

    protected override float Cooldown {
      get { return sharedCooldown; }
      set { sharedCooldown = value; }
    }

    /// <summary>
    /// Circles to the side of the target.
    /// </summary>
    public override void Tick () {
      Vector3 side = Vector3.Cross (Target.GetPosition () - entity.GetPosition (), Vector3.up).normalized;
      Brain.MoveTo (Target.GetPosition () + side * entity.Behavior.AttackRange, entity.Behavior.Speeds.RunSpeed);
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return Target != null;
    }

    public override bool IsFinished () {
      return Target == null || Brain.ReachedDestination ();
    }

    public override void Reset () {
    }

    public override float GetScore () {
      return 0f;
    }
  }

  sealed partial class RetreatBehavior : AiBehavior {

    public RetreatBehavior (Entity2 a) : base (BehaviorKind.gej, a) {}

    /// <summary>
    /// Backs away from the target.
    /// </summary>
    public override void Tick () {
      Brain.DoDefense ();
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return Target != null;
    }

    public override bool IsFinished () {
      return Target == null || Brain.ReachedDestination ();
    }

    public override void Reset () {
    }

    public override float GetScore () {
      return 0f;
    }
  }

  sealed partial class CoverBehavior : AiBehavior {

    public CoverBehavior (Entity2 a) : base (BehaviorKind.gec, a) {}

    /// <summary>
    /// Backs away from the target into cover.
    /// </summary>
    public override void Tick () {
      Brain.DoDefense ();
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return Target != null;
    }

    public override bool IsFinished () {
      return Target == null || Brain.ReachedDestination ();
    }

    public override void Reset () {
    }

    public override float GetScore () {
      return 0f;
    }
  }

  sealed partial class AmbushBehavior : AiBehavior {

    /// <summary>
    /// One cooldown shared by all AmbushBehavior instances.
    /// </summary>
    static float sharedCooldown;

    public AmbushBehavior (Entity2 a) : base (BehaviorKind.gek, a) {}

    protected override float Cooldown {
      get { return sharedCooldown; }
      set { sharedCooldown = value; }
    }

    /// <summary>
    /// Waits for the target to come into attack range, then attacks.
    /// </summary>
    public override void Tick () {
      Vector3 to = Target.GetPosition () - entity.GetPosition ();
      if (to.magnitude <= entity.Behavior.AttackRange)
        Brain.Engage (Time.deltaTime);
      else {
        Brain.Halt ();
        Brain.Face (Target.GetPosition ());
      }
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return Target != null;
    }

    public override bool IsFinished () {
      return Target == null;
    }

    public override void Reset () {
    }

    public override float GetScore () {
      return 0f;
    }
  }

  sealed partial class SearchBehavior : AiBehavior {

    const float range = 8f;

    public SearchBehavior (Entity2 a) : base (BehaviorKind.geu, a) {}

    Vector3 lastSeen;

    /// <summary>
    /// Walks to where the target was last seen.
    /// </summary>
    public override void Tick () {
      if (Target != null)
        lastSeen = Target.GetPosition ();
      Brain.MoveTo (lastSeen, entity.Behavior.Speeds.WalkSpeed);
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return true;
    }

    public override bool IsFinished () {
      return Vector3.Distance (entity.GetPosition (), lastSeen) <= range || Brain.ReachedDestination ();
    }

    public override void Reset () {
      lastSeen = entity.GetPosition ();
    }

    public override float GetScore () {
      return 0f;
    }
  }

  sealed partial class HideBehavior : AiBehavior {
    const float range = 8f;

    public HideBehavior (Entity2 a) : base (BehaviorKind.geh, a) {}

    /// <summary>
    /// Backs away out of the target's reach.
    /// </summary>
    public override void Tick () {
      Brain.DoDefense ();
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return Target != null;
    }

    public override bool IsFinished () {
      return Target == null || Vector3.Distance (entity.GetPosition (), Target.GetPosition ()) >= range;
    }

    public override void Reset () {
    }

    public override float GetScore () {
      return 0f;
    }
  }

  sealed partial class AlertBehavior : AiBehavior {

    public AlertBehavior (Entity2 a) : base (BehaviorKind.gel, a) {}

    /// <summary>
    /// Stops and faces the target.
    /// </summary>
    public override void Tick () {
      Brain.Halt ();
      Brain.Face (Target.GetPosition ());
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return Target != null;
    }

    public override bool IsFinished () {
      return Target == null;
    }

    public override void Reset () {
    }

    public override float GetScore () {
      return 0f;
    }
  }

  sealed partial class CallBehavior : AiBehavior {

    /// <summary>
    /// One cooldown shared by all CallBehavior instances.
    /// </summary>
    static float sharedCooldown;

    public CallBehavior (Entity2 a) : base (BehaviorKind.gdv, a) {}

    protected override float Cooldown {
      get { return sharedCooldown; }
      set { sharedCooldown = value; }
    }

    /// <summary>
    /// Stops and faces the target, alerting the entity.
    /// </summary>
    public override void Tick () {
      entity.IsAlert = true;
      Brain.Halt ();
      Brain.Face (Target.GetPosition ());
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return Target != null;
    }

    public override bool IsFinished () {
      return true;
    }

    public override void Reset () {
    }

    public override float GetScore () {
      return 0f;
    }
  }

  sealed partial class SupportBehavior : AiBehavior {

    public SupportBehavior (Entity2 a) : base (BehaviorKind.gef, a) {}

    /// <summary>
    /// Holds position while allies fight.
    /// </summary>
    public override void Tick () {
      Brain.Halt ();
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return true;
    }

    public override bool IsFinished () {
      return Target != null;
    }

    public override void Reset () {
    }

    public override float GetScore () {
      return 0f;
    }
  }

  sealed partial class ReloadBehavior : AiBehavior {

    /// <summary>
    /// One cooldown shared by all ReloadBehavior instances.
    /// </summary>
    static float sharedCooldown;

    public ReloadBehavior (Entity2 a) : base (BehaviorKind.gdw, a) {}

    protected override float Cooldown {
      get { return sharedCooldown; }
      set { sharedCooldown = value; }
    }

    /// <summary>
    /// Stops firing to reload.
    /// </summary>
    public override void Tick () {
      Brain.StopFire ();
      Brain.Halt ();
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return true;
    }

    public override bool IsFinished () {
      return true;
    }

    public override void Reset () {
    }

    public override float GetScore () {
      return 0f;
    }
  }

  sealed partial class HealBehavior : AiBehavior {

    public HealBehavior (Entity2 a) : base (BehaviorKind.ged, a) {}

    /// <summary>
    /// Stands still to recover.
    /// </summary>
    public override void Tick () {
      Brain.StopFire ();
      Brain.Halt ();
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return true;
    }

    public override bool IsFinished () {
      return Target != null;
    }

    public override void Reset () {
    }

    public override float GetScore () {
      return 0f;
    }
  }

  sealed partial class LootBehavior : AiBehavior {

    public LootBehavior (Entity2 a) : base (BehaviorKind.gee, a) {}

    /// <summary>
    /// Stands still while nothing threatens.
    /// </summary>
    public override void Tick () {
      Brain.Halt ();
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return Target == null;
    }

    public override bool IsFinished () {
      return Target != null;
    }

    public override void Reset () {
    }

    public override float GetScore () {
      return 0f;
    }
  }

  sealed partial class ThrowBehavior : AiBehavior {

    public ThrowBehavior (Entity2 a) : base (BehaviorKind.gei, a) {}

    /// <summary>
    /// Attacks the target.
    /// </summary>
    public override void Tick () {
      Brain.Engage (Time.deltaTime);
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return Target != null;
    }

    public override bool IsFinished () {
      return Target == null || !Brain.IsAttacking;
    }

    public override void Reset () {
    }

    public override float GetScore () {
      return 0f;
    }
  }

  sealed partial class DodgeBehavior : AiBehavior {

    /// <summary>
    /// One cooldown shared by all DodgeBehavior instances.
    /// </summary>
    static float sharedCooldown;

    public DodgeBehavior (Entity2 a) : base (BehaviorKind.gdy, a) {}

    protected override float Cooldown {
      get { return sharedCooldown; }
      set { sharedCooldown = value; }
    }

    /// <summary>
    /// Steps back out of the way of the target.
    /// </summary>
    public override void Tick () {
      Brain.DoDefense ();
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return Target != null;
    }

    public override bool IsFinished () {
      return true;
    }

    public override void Reset () {
    }

    public override float GetScore () {
      return 0f;
    }
  }

  sealed partial class TauntBehavior : AiBehavior {

    public TauntBehavior (Entity2 a) : base (BehaviorKind.geg, a) {}

    /// <summary>
    /// Stands facing the target.
    /// </summary>
    public override void Tick () {
      Brain.Halt ();
      Brain.Face (Target.GetPosition ());
    }

    /// <summary>
    /// Nothing of this behaviour carries from one state block to the other.
    /// </summary>
    public override void Blend (StateBlock p0, StateBlock p1) {
    }

    public override bool CanApply (StateBlock p0) {
      return Target != null;
    }

    public override bool IsFinished () {
      return Target == null;
    }

    public override void Reset () {
    }

    public override float GetScore () {
      return 0f;
    }
  }

  public sealed class MemoryStore : ObClassBase {
    List<TaskBase> tasks = new List<TaskBase> ();
    int count;
  }

  public partial struct TaskKind : ObClassBase, IEqualityComparer<TaskKind> {
    private int value;

    /// <summary>
    /// Wraps a raw table value.
    /// </summary>
    public static TaskKind FromValue (int a) {
      return new TaskKind (a);
    }

    public TaskKind (int a) {
      value = a;
    }

    public static TaskKind Task01 = FromValue (ConstantTable.ayn (52954));
    public static TaskKind Task02 = FromValue (ConstantTable.ayn (52958));
    public static TaskKind Task03 = FromValue (ConstantTable.ayn (52962));
    public static TaskKind Task04 = FromValue (ConstantTable.ayn (52966));
    public static TaskKind Task05 = FromValue (ConstantTable.ayn (52970));
    public static TaskKind Task06 = FromValue (ConstantTable.ayn (52974));
    public static TaskKind Task07 = FromValue (ConstantTable.ayn (52978));
    public static TaskKind Task08 = FromValue (ConstantTable.ayn (52982));
    public static TaskKind Task09 = FromValue (ConstantTable.ayn (52986));
    public static TaskKind Task10 = FromValue (ConstantTable.ayn (52990));
    public static TaskKind Task11 = FromValue (ConstantTable.ayn (52994));
    public static TaskKind Task12 = FromValue (ConstantTable.ayn (52998));
    public static TaskKind Task13 = FromValue (ConstantTable.ayn (53002));
    public static TaskKind Task14 = FromValue (ConstantTable.ayn (53006));
    public static TaskKind Task15 = FromValue (ConstantTable.ayn (53010));
    public static TaskKind Task16 = FromValue (ConstantTable.ayn (53014));
    public static TaskKind Task17 = FromValue (ConstantTable.ayn (53018));
    public static TaskKind Task18 = FromValue (ConstantTable.ayn (53022));
    public static TaskKind Task19 = FromValue (ConstantTable.ayn (53026));
    public static TaskKind Task20 = FromValue (ConstantTable.ayn (53030));
    public static TaskKind Task21 = FromValue (ConstantTable.ayn (53034));
    public static TaskKind Task22 = FromValue (ConstantTable.ayn (53038));
    public static TaskKind Task23 = FromValue (ConstantTable.ayn (53042));
    public static TaskKind Task24 = FromValue (ConstantTable.ayn (53046));
    public static TaskKind Task25 = FromValue (ConstantTable.ayn (53050));
    public static TaskKind Task26 = FromValue (ConstantTable.ayn (53054));
    public static TaskKind Task27 = FromValue (ConstantTable.ayn (53058));
    public static TaskKind Task28 = FromValue (ConstantTable.ayn (53062));
    public static TaskKind Task29 = FromValue (ConstantTable.ayn (53066));
    public static TaskKind Task30 = FromValue (ConstantTable.ayn (53070));
    public static TaskKind Task31 = FromValue (ConstantTable.ayn (53074));
    public static TaskKind Task32 = FromValue (ConstantTable.ayn (53078));
    public static TaskKind Task33 = FromValue (ConstantTable.ayn (53082));
    public static TaskKind Task34 = FromValue (ConstantTable.ayn (53086));
    public static TaskKind Task35 = FromValue (ConstantTable.ayn (53090));
    public static TaskKind Task36 = FromValue (ConstantTable.ayn (53094));
    public static TaskKind Task37 = FromValue (ConstantTable.ayn (53098));
    public static TaskKind Task38 = FromValue (ConstantTable.ayn (53102));
    public static TaskKind Task39 = FromValue (ConstantTable.ayn (53106));
    public static TaskKind Task40 = FromValue (ConstantTable.ayn (53110));
    public static TaskKind Task41 = FromValue (ConstantTable.ayn (53114));
    public static TaskKind Task42 = FromValue (ConstantTable.ayn (53118));
    public static TaskKind Task43 = FromValue (ConstantTable.ayn (53122));
    public static TaskKind Task44 = FromValue (ConstantTable.ayn (53126));
    public static TaskKind Task45 = FromValue (ConstantTable.ayn (53130));
    public static TaskKind Task46 = FromValue (ConstantTable.ayn (53134));
    public static TaskKind Task47 = FromValue (ConstantTable.ayn (53138));
    public static TaskKind Task48 = FromValue (ConstantTable.ayn (53142));
    public static TaskKind Task49 = FromValue (ConstantTable.ayn (53146));
    public static TaskKind Task50 = FromValue (ConstantTable.ayn (53150));
    public static TaskKind Task51 = FromValue (ConstantTable.ayn (53154));
    public static TaskKind Task52 = FromValue (ConstantTable.ayn (53158));
    public static TaskKind Task53 = FromValue (ConstantTable.ayn (53162));
    public static TaskKind Task54 = FromValue (ConstantTable.ayn (53166));

    /// <summary>
    /// Any other object goes to the base struct comparison and is never equal to a TaskKind by
    /// value.
    /// </summary>
    public override bool Equals (object obj) {
      if (obj is TaskKind)
        return value == ((TaskKind)obj).value;

      return base.Equals (obj);
    }

    public override int GetHashCode () {
      return value;
    }

    /// <summary>
    /// These two members let TaskKind act as its own comparer for dictionaries and sets, matching
    /// on value alone without boxing.
    /// </summary>
    public bool Equals (TaskKind x, TaskKind y) {
      return x.value == y.value;
    }

    public int GetHashCode (TaskKind x) {
      return x.value;
    }
  }

  public abstract class TaskBase : ObClassBase {
    public Entity2 entity;
    public TaskKind taskKind;
    public float progress;
    /// <summary>
    /// Each task starts with this start flag value and each has its own known and pending state
    /// blocks.
    /// </summary>
    public bool started = ConstantTable.ayn (53210) != 0;
    public int attempts;

    public StateBlock knownStates = new StateBlock ();
    public StateBlock pendingStates = new StateBlock ();

    protected TaskBase (TaskKind a, Entity2 b) {
      taskKind = a;

      entity = b;
    }

    public abstract void Run ();

    /// <summary>
    /// The living target of the entity, or null.
    /// </summary>
    protected Entity2 Target {
      get {
        Entity2 target = entity.Behavior.Target;
        return target != null && target.IsAlive () ? target : null;
      }
    }

    /// <summary>
    /// Marks the task done.
    /// </summary>
    protected void Complete () {
      started = true;
      progress = 1f;
      attempts++;
    }
  }

  sealed class NullTask : ObClassBase {}

  sealed partial class ReviveTask : TaskBase {

    SoundBehaviour sound;

    bool layingDown;

    public ReviveTask (Entity2 a) : base (TaskKind.Task08, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  sealed partial class CarryTask : TaskBase {

     Modifier02 modifier;

    public CarryTask (Entity2 a) : base (TaskKind.Task34, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  sealed partial class BuildTask : TaskBase {

    Modifier03 modifier;
    bool warning;

    public BuildTask (Entity2 a) : base (TaskKind.Task01, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  sealed partial class RepairTask : TaskBase {

    Modifier02 modifier;

    public RepairTask (Entity2 a) : base (TaskKind.Task28, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  sealed partial class HackTask : TaskBase {

     Modifier02 modifier;

    public HackTask (Entity2 a) : base (TaskKind.Task39, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  sealed partial class SignalTask : TaskBase {

     Modifier02 modifier;

    public SignalTask (Entity2 a) : base (TaskKind.Task36, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  public sealed partial class DeployTask : TaskBase {

     SoundBehaviour sound;

    public DeployTask (Entity2 a) : base (TaskKind.Task30, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  sealed partial class ReloadTask : TaskBase {

    BossController controller;

    static float interval;

    int flag;

    public ReloadTask (Entity2 a) : base (TaskKind.Task51, a) {}

    /// <summary>
    /// Stops firing.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.StopFire ();
      Complete ();
    }
  }

  sealed partial class SwitchTask : TaskBase {

    TargetController controller;

    static float interval;

    int flag;

    public SwitchTask (Entity2 a) : base (TaskKind.Task53, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  sealed partial class DetonateTask : TaskBase {

    JumpController controller;

    static float interval;

    int flag;

    public DetonateTask (Entity2 a) : base (TaskKind.Task52, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  sealed partial class MoveTask : TaskBase {
    ThrowController controller;
    static float interval;

    public MoveTask (Entity2 a) : base (TaskKind.Task40, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  sealed partial class StrafeTask : TaskBase {
    LaserController controller;
    static float interval;

    public StrafeTask (Entity2 a) : base (TaskKind.Task41, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  sealed partial class JumpTask : TaskBase {
    ThunderController controller;
    static float interval;

    public JumpTask (Entity2 a) : base (TaskKind.Task42, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  sealed partial class ClimbTask : TaskBase {
    static float interval;

    StonerController controller;

    public ClimbTask (Entity2 a) : base (TaskKind.Task48, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  sealed partial class SlideTask : TaskBase {

    static float interval;

    AttackController controller;

    public SlideTask (Entity2 a) : base (TaskKind.Task49, a) {}

    /// <summary>
    /// Backs away from the target.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.DoDefense ();
      Complete ();
    }
  }

  sealed partial class VaultTask : TaskBase {

    static float interval;

    BaseController controller;

    public VaultTask (Entity2 a) : base (TaskKind.Task50, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  sealed partial class CrouchTask : TaskBase {

    static float interval;

    Modifier13 modifier;

    public CrouchTask (Entity2 a) : base (TaskKind.Task47, a) {}

    /// <summary>
    /// Holds still for the step.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.Halt ();
      Complete ();
    }
  }

  sealed partial class RollTask : TaskBase {

    static float interval;

    Modifier14 modifier;

     public RollTask (Entity2 a) : base (TaskKind.Task45, a) {}

    /// <summary>
    /// Backs away from the target.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.DoDefense ();
      Complete ();
    }
  }

  sealed partial class PeekTask : TaskBase {

    static float interval;

    Modifier15 modifier;

    public PeekTask (Entity2 a) : base (TaskKind.Task44, a) {}

    /// <summary>
    /// Holds still for the step.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.Halt ();
      Complete ();
    }
  }

  sealed partial class LeanTask : TaskBase {

    static float interval;

    WormController controller;

    public LeanTask (Entity2 a) : base (TaskKind.Task43, a) {}

    /// <summary>
    /// Holds still for the step.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.Halt ();
      Complete ();
    }
  }

  sealed partial class SprintTask : TaskBase {

    static float interval;

    Modifier17 modifier;

    public SprintTask (Entity2 a) : base (TaskKind.Task46, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  sealed partial class CoverTask : TaskBase {

    Modifier03 modifier;
    bool flag;

    public CoverTask (Entity2 a) : base (TaskKind.Task02, a) {}

    /// <summary>
    /// Backs away from the target.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.DoDefense ();
      Complete ();
    }
  }

  sealed partial class WatchTask : TaskBase {

    ExitBehaviour exit;
    bool confident;

    public WatchTask (Entity2 a) : base (TaskKind.Task25, a) {}

    /// <summary>
    /// Holds still for the step.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.Halt ();
      Complete ();
    }
  }

  sealed partial class ChaseTask : TaskBase {

    Mover01 mover;
    Mover02 follower;
    float timer;
    Vector3 target;

    public ChaseTask (Entity2 a) : base (TaskKind.Task12, a) {}

    /// <summary>
    /// Moves toward the target.
    /// </summary>
    public override void Run () {
      Entity2 t = Target;
      if (t != null) {
        target = t.GetPosition ();
        entity.EntityBrain.MoveTo (target, entity.Behavior.Speeds.RunSpeed);
      }
      Complete ();
    }
  }

  sealed partial class PatrolTask : TaskBase {

    NodeState node;
    float timer;
    Entity2 other;

    public PatrolTask (Entity2 a) : base (TaskKind.Task04, a) {}

    /// <summary>
    /// Holds still for the step.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.Halt ();
      Complete ();
    }
  }

  sealed partial class PathTask : TaskBase {

    Mover04 mover;
    NodeState node;
    float timer;
    Vector3 target;

    UnityEngine.NavMeshPath pathFinder;
    Entity2 cake;

    public PathTask (Entity2 a) : base (TaskKind.Task05, a) {}

    /// <summary>
    /// Holds still for the step.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.Halt ();
      Complete ();
    }
  }

  sealed partial class HealTask : TaskBase {

    Mover05 mover;

    public HealTask (Entity2 a) : base (TaskKind.Task03, a) {}

    /// <summary>
    /// Holds still for the step.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.Halt ();
      Complete ();
    }
  }

  sealed partial class FollowTask : TaskBase {

    Mover01 mover;
    float timer;
    float delay;

    Vector3 target;

    public FollowTask (Entity2 a) : base (TaskKind.Task13, a) {}

    /// <summary>
    /// Moves toward the target.
    /// </summary>
    public override void Run () {
      Entity2 t = Target;
      if (t != null) {
        target = t.GetPosition ();
        entity.EntityBrain.MoveTo (target, entity.Behavior.Speeds.RunSpeed);
      }
      Complete ();
    }
  }

  sealed partial class CallTask : TaskBase {

    static float interval;

    global::AttackController controller;

    public CallTask (Entity2 a) : base (TaskKind.Task38, a) {}

    /// <summary>
    /// Attacks the target.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.Engage (Time.deltaTime);
      Complete ();
    }
  }

  sealed partial class AimTask : TaskBase {

    float timer;
    Vector3 origin;
    Vector3 target;

    public AimTask (Entity2 a) : base (TaskKind.Task06, a) {}

    /// <summary>
    /// Turns to face the target.
    /// </summary>
    public override void Run () {
      Entity2 t = Target;
      if (t != null) {
        target = t.GetPosition ();
        entity.EntityBrain.Face (target);
      }
      Complete ();
    }
  }

  sealed partial class TurnTask : TaskBase {

    Mover01 mover;

    Vector3 target;
    public TurnTask (Entity2 a) : base (TaskKind.Task10, a) {}

    /// <summary>
    /// Turns to face the target.
    /// </summary>
    public override void Run () {
      Entity2 t = Target;
      if (t != null) {
        target = t.GetPosition ();
        entity.EntityBrain.Face (target);
      }
      Complete ();
    }
  }

  sealed partial class OrbitTask : TaskBase {

    Mover01 mover;

    float timer;
    float delay;
    Vector3 target;

    public OrbitTask (Entity2 a) : base (TaskKind.Task14, a) {}

    /// <summary>
    /// Moves toward the target.
    /// </summary>
    public override void Run () {
      Entity2 t = Target;
      if (t != null) {
        target = t.GetPosition ();
        entity.EntityBrain.MoveTo (target, entity.Behavior.Speeds.RunSpeed);
      }
      Complete ();
    }
  }

  sealed partial class ScanTask : TaskBase {

    ql mover;
    float timer;
    Vector3 target;

    ThreatTask threat;

    public ScanTask (Entity2 a) : base (TaskKind.Task22, a) {}

    /// <summary>
    /// Turns to look around.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.Face (entity.GetPosition () + Quaternion.Euler (0f, 90f, 0f) * entity.CachedTransform.forward);
      Complete ();
    }
  }

  sealed partial class FleeTask : TaskBase {

    Mover04 mover;
    float timer;

    Vector3 target;

    public FleeTask (Entity2 a) : base (TaskKind.Task20, a) {}

    /// <summary>
    /// Backs away from the target.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.DoDefense ();
      Complete ();
    }
  }

  sealed partial class HideTask : TaskBase {

    Mover04 mover;
    float timer;

    Vector3 target;

    public HideTask (Entity2 a) : base (TaskKind.Task21, a) {}

    /// <summary>
    /// Backs away from the target.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.DoDefense ();
      Complete ();
    }
  }

  sealed partial class SearchTask : TaskBase {

    Mover04 mover;
    float timer;

    Vector3 target;

    public SearchTask (Entity2 a) : base (TaskKind.Task19, a) {}

    /// <summary>
    /// Walks to the entity's wander point.
    /// </summary>
    public override void Run () {
      target = entity.Behavior.WanderPoint;
      entity.EntityBrain.MoveTo (target, entity.Behavior.Speeds.WalkSpeed);
      Complete ();
    }
  }

  sealed partial class GuardTask : TaskBase {

    Mover04 mover;
    float timer;

    Vector3 target;

    public GuardTask (Entity2 a) : base (TaskKind.Task16, a) {}

    /// <summary>
    /// Walks to the entity's wander point.
    /// </summary>
    public override void Run () {
      target = entity.Behavior.WanderPoint;
      entity.EntityBrain.MoveTo (target, entity.Behavior.Speeds.WalkSpeed);
      Complete ();
    }
  }

  sealed partial class WaypointTask : TaskBase {

    Mover04 mover;

    Vector3 target;
    bool reached;

    List<Vector3> points = new List<Vector3> ();

    public WaypointTask (Entity2 a) : base (TaskKind.Task17, a) {}

    /// <summary>
    /// Walks to the entity's wander point.
    /// </summary>
    public override void Run () {
      target = entity.Behavior.WanderPoint;
      entity.EntityBrain.MoveTo (target, entity.Behavior.Speeds.WalkSpeed);
      Complete ();
    }
  }

  sealed partial class PursueTask : TaskBase {

    Mover04 mover;

    Vector3 target;
    bool reached;

    List<Vector3> points = new List<Vector3> ();

    public PursueTask (Entity2 a) : base (TaskKind.Task18, a) {}

    /// <summary>
    /// Moves toward the target.
    /// </summary>
    public override void Run () {
      Entity2 t = Target;
      if (t != null) {
        target = t.GetPosition ();
        entity.EntityBrain.MoveTo (target, entity.Behavior.Speeds.RunSpeed);
      }
      Complete ();
    }
  }

  sealed partial class InterceptTask : TaskBase {

    Mover01 mover;

    Vector3 target;

    public InterceptTask (Entity2 a) : base (TaskKind.Task15, a) {}

    /// <summary>
    /// Moves toward the target.
    /// </summary>
    public override void Run () {
      Entity2 t = Target;
      if (t != null) {
        target = t.GetPosition ();
        entity.EntityBrain.MoveTo (target, entity.Behavior.Speeds.RunSpeed);
      }
      Complete ();
    }
  }

  sealed partial class ReturnTask : TaskBase {

    Mover01 mover;
    float timer;
    float delay;

    Vector3 target;

    public ReturnTask (Entity2 a) : base (TaskKind.Task11, a) {}

    /// <summary>
    /// Walks to the entity's wander point.
    /// </summary>
    public override void Run () {
      target = entity.Behavior.WanderPoint;
      entity.EntityBrain.MoveTo (target, entity.Behavior.Speeds.WalkSpeed);
      Complete ();
    }
  }

  sealed partial class LootTask : TaskBase {

    SoundBehaviour sound;

    public LootTask (Entity2 a) : base (TaskKind.Task09, a) {}

    /// <summary>
    /// Holds still for the step.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.Halt ();
      Complete ();
    }
  }

  sealed partial class ThreatTask : TaskBase {

    const float range = 10f;
    const float delay = 0.6f;

    bool isActive;
    bool isFiring;
    bool isWaiting;
    bool keepWaiting;

    float timer;

    public ThreatTask (Entity2 a) : base (TaskKind.Task37, a) {}

    /// <summary>
    /// Attacks the target.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.Engage (Time.deltaTime);
      Complete ();
    }

    /// <summary>
    /// Coroutine that keeps the wait state alive only while keepWaiting stays set; clearing
    /// keepWaiting ends the loop at the next wake-up rather than immediately, so the stop takes
    /// effect up to one wait interval late.
    /// </summary>
    private IEnumerator FireLoop () {
      for (int index = ConstantTable.ayn (235831); index < ConstantTable.ayn (235847); index += ConstantTable.ayn (235843)) {
        // The wait comes before the check, so even a stop requested before the loop starts costs
        // one full wait.
        yield return new WaitForSeconds (ConstantTable.nif (235835));

        // This is the stop signal: another caller clears keepWaiting to end the loop early instead
        // of letting it run its full count.
        if (!keepWaiting)
          break;
      }

      // Both flags are written whether the loop ran out or was broken early, so callers see the
      // same end state either way.
      isWaiting = ConstantTable.ayn (235851) != 0;
      isFiring = ConstantTable.ayn (235855) != 0;
    }
  }

  public sealed partial class ShieldTask : TaskBase {
    EntityBehaviour behaviour;

    public ShieldTask (Entity2 a) : base (TaskKind.Task23, a) {}

    /// <summary>
    /// Holds still for the step.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.Halt ();
      Complete ();
    }
  }

  public sealed partial class DefendTask : TaskBase {
    EntityBehaviour behaviour;

    public DefendTask (Entity2 a) : base (TaskKind.Task24, a) {}

    /// <summary>
    /// Holds still for the step.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.Halt ();
      Complete ();
    }
  }

  public sealed partial class ExplodeTask : TaskBase {
    EntityBehaviour behaviour;

    public ExplodeTask (Entity2 a) : base (TaskKind.Task26, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  sealed partial class ScopeTask : TaskBase {

    NonTriggerEvent trigger;
    bool focused;

    public ScopeTask (Entity2 a) : base (TaskKind.Task27, a) {}

    /// <summary>
    /// Stops firing.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.StopFire ();
      Complete ();
    }
  }

  sealed partial class CallHelpTask : TaskBase {

    public CallHelpTask (Entity2 a) : base (TaskKind.Task31, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  sealed partial class BurstTask : TaskBase {

    bool done;
    bool missed;
    bool wait;
    bool didAnim;

    float time;

    public BurstTask (Entity2 a) : base (TaskKind.Task33, a) {}

    /// <summary>
    /// Attacks the target.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.Engage (Time.deltaTime);
      Complete ();
    }

    /// <summary>
    /// Coroutine for one burst: start firing, hold for a number of timed steps, stop firing, then
    /// repeat a behaviour call for a bounded time. Setting missed or didAnim from outside cuts it
    /// short.
    /// </summary>
    private IEnumerator BurstLoop () {
      // didAnim is reset first so a value left over from an earlier burst cannot abort this one at
      // its first check.
      didAnim = ConstantTable.ayn (235879) != 0;

      // When missed is already set, firing is never started and the code goes straight to the
      // stop-fire step below.
      if (!missed) {
        // The return of ClientStartFire is kept in wait for other code to read; this loop does not
        // use it.
        wait = entity.GetPawn ().Weapon.ClientStartFire (ConstantTable.ayn (235883));

        for (int shotIndex = ConstantTable.ayn (235887); shotIndex < ConstantTable.ayn (235903); shotIndex += ConstantTable.ayn (235899)) {
          yield return new WaitForSeconds (ConstantTable.nif (235891));

          // yield break leaves the coroutine here, so ClientStopFire and the done assignments
          // below are skipped on this path; whatever sets missed or didAnim must deal with
          // stopping fire itself.
          if (missed || didAnim)
            yield break;
        }
      }

      // done is set before the stop call and the pause, and written again at the end, so a reader
      // can tell the firing phase has ended while the follow-up phase still runs.
      done = ConstantTable.ayn (235907) != 0;
      entity.GetPawn ().Weapon.ClientStopFire (ConstantTable.ayn (235911));
      yield return new WaitForSeconds (ConstantTable.nif (235915));

      // The start time is taken after the pause, so the time limit in the loop below counts only
      // the follow-up phase.
      float startTime = TimeSource.GetTime (ConstantTable.ayn (235923) != 0);

      // Three exits: missed, didAnim, or time since startTime reaching the limit. A limit of zero
      // or less skips the loop.
      while (!missed && TimeSource.GetTime (ConstantTable.ayn (235935) != 0) - startTime < ConstantTable.nif (235939) && !didAnim) {
        // This is issued again each wait step, not once, so it keeps being applied for as long as
        // the phase lasts.
        entity.Behavior.DispatchBehaviour ((EntityBehaviour)Casts.AsObject (entity.Status.SetTarget (StatId.Stat13, LayerMaskValue.Default)));
        yield return new WaitForSeconds (ConstantTable.nif (235927));
      }

      done = ConstantTable.ayn (235943) != 0;
    }
  }

  sealed partial class MachineGunTask : TaskBase {

    GameAI.AIPlayerMachineGun mg;

    public MachineGunTask (Entity2 a) : base (TaskKind.Task35, a) {
      // The cast gives null when the entity's object is not a machine gun player, so mg can be
      // null.
      mg = a.GetPawn () as GameAI.AIPlayerMachineGun;
    }

    /// <summary>
    /// Attacks the target.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.Engage (Time.deltaTime);
      Complete ();
    }
  }

  sealed partial class FlashlightTask : TaskBase {

    const float duration = 5f;

    bool onceCalled;
    bool bomby;

    float count;
    float lastTime;

    UnityEngine.Light store;
 

    public FlashlightTask (Entity2 a) : base (TaskKind.Task32, a) {}

    /// <summary>
    /// Nothing is needed of the entity for this step; the task completes at once.
    /// </summary>
    public override void Run () {
      Complete ();
    }
  }

  sealed partial class GrenadeTask : TaskBase {

     global::AttackController controller;
      static float interval;

    public GrenadeTask (Entity2 a) : base (TaskKind.Task29, a) {}

    /// <summary>
    /// Attacks the target.
    /// </summary>
    public override void Run () {
      entity.EntityBrain.Engage (Time.deltaTime);
      Complete ();
    }
  }

  sealed class Planner : ObClassBase {
    /// <summary>
    /// One behaviour per kind; adding a second behaviour of the same kind replaces the first or
    /// throws, depending on how it is added.
    /// </summary>
    Dictionary<BehaviorKind, AiBehavior> dict = new Dictionary<BehaviorKind, AiBehavior> ();
    Entity2 target;

    public AiBehavior current;
    MapChunk stance;

    public Planner (Entity2 a) {
      target = a;
    }

    /// <summary>
    /// Adds a behaviour; one of the same kind is replaced.
    /// </summary>
    public void Add (AiBehavior a) {
      dict[a.Kind] = a;
    }

    /// <summary>
    /// Runs the best behaviour for this frame: among those that apply to the entity's status
    /// and are off cooldown, the highest score wins, the running one keeping its place on a
    /// tie. A finished behaviour stops.
    /// </summary>
    public void Update () {
      AiBehavior best = current;
      float bestScore = current != null && current.CanApply (target.Status) ? current.GetScore () : float.MinValue;
      foreach (AiBehavior behavior in dict.Values) {
        if (behavior == current || !behavior.IsReady || !behavior.CanApply (target.Status))
          continue;
        float score = behavior.GetScore ();
        if (score > bestScore) {
          best = behavior;
          bestScore = score;
        }
      }
      if (best != current) {
        if (current != null)
          current.Deactivate ();
        current = best;
        if (current != null)
          current.Activate ();
      }
      if (current != null) {
        current.Tick ();
        if (current.IsFinished ()) {
          current.Deactivate ();
          current = null;
        }
      }
    }
  }
}
