/*
 * Provides planning pieces that turn an entity's view toward its target. ActionPlan asks its
 * TargetProvider for a transform, and EntityTargetProvider answers with the owner's behavior
 * target while that target is alive. Execute then points the owner's view rotation at it.
 * BrainController ties a Planner to its entity and listens for the entity's behavior events.
 */
using UnityEngine;
using System.Collections.Generic;
using GameBase;

namespace Gameplay
{
    public sealed partial class BrainController : ObClassBase
    {
        private Entity2 owner;
        private Planner planner;
        private Dictionary<TaskKind, TaskBase> tasks = new Dictionary<TaskKind, TaskBase>();

        public BrainController(Entity2 entity)
        {
            owner = entity;
            planner = new Planner(owner);
            owner.Behavior.BehaviorEvent += new EntityState.BehavProcessor(OnBehaviourEvent);
        }
    }
    public abstract class EntityPlan : ObClassBase
    {
        public abstract void Execute();
        public abstract UnityEngine.Transform GetTargetTransform();
    }
    /// <summary>
    /// Base for whatever supplies a plan's target. The owner is fixed at construction.
    /// </summary>
    public abstract class TargetProvider : ObClassBase
    {
        protected Entity2 owner;
        public abstract UnityEngine.Transform GetTargetTransform();

        public TargetProvider(Entity2 entity)
        {
            owner = entity;
        }
    }
    public sealed partial class EntityTargetProvider : TargetProvider
    {
        public EntityTargetProvider(Entity2 entity) : base(entity)
        {
        }

        /// <summary>
        /// The transform of the owner's current target, or null without one.
        /// </summary>
        public override Transform GetTargetTransform()
        {
            Entity2 target = owner.Behavior.Target;
            return target != null && target.IsAlive() ? target.CachedTransform : null;
        }
    }
    public sealed partial class ActionPlan : EntityPlan
    {
        private Entity2 owner;
        private TargetProvider targetProvider;

        public ActionPlan(Entity2 entity, TargetProvider provider)
        {
            owner = entity;
            targetProvider = provider;
        }

        /// <summary>
        /// Turns the owner's view toward the provider's target.
        /// </summary>
        public override void Execute()
        {
            Transform target = GetTargetTransform();
            if (target != null)
            {
                Vector3 direction = target.position - owner.GetPosition();
                // The distance must exceed 0.01 units (1E-4 squared), so a zero-length direction
                // is never passed to SetLookRotation. At the owner's own position, the view keeps
                // its previous rotation.
                if (direction.sqrMagnitude > 1E-4f)
                {
                    owner.Behavior.ViewState.Rotation.SetLookRotation(direction);
                }
            }
        }

        public override Transform GetTargetTransform()
        {
            return targetProvider.GetTargetTransform();
        }
    }
}
