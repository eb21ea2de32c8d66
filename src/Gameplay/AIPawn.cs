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
            // Registers the brain with the entity's behavior events. The entity must already have
            // Behavior set, which the Entity2 constructor does.
            owner.Behavior.edf += new EntityState.BehavProcessor(dtg);
        }
    }
    public abstract class EntityPlan : ObClassBase
    {
        public abstract void Execute();
        public abstract UnityEngine.Transform GetTargetTransform();
    }
    public abstract class TargetProvider : ObClassBase
    {
        protected Entity2 owner;
        public abstract UnityEngine.Transform GetTargetTransform();

        /// <summary>
        /// Stores the entity the provider looks up targets for.
        /// </summary>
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
    }
    public sealed partial class ActionPlan : EntityPlan
    {
        private Entity2 owner;
        private TargetProvider targetProvider;
    }
}
