/*
 * Destroys entities that carry a given component. DestroySystem adds one GenericDestroySystem for
 * the meta context and one for the requests context, each with its own component index. Every
 * entity that gains the matching component is destroyed in that system's next pass.
 */
using System;
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{
    public class DestroySystem : Feature
    {
        public DestroySystem(Contexts contexts, GameConfig config)
        {
            Add(new GenericDestroySystem<MetaEntity>(contexts.meta, 20));
            Add(new GenericDestroySystem<RequestsEntity>(contexts.requests, 1));
        }
    }

    /// <summary>
    /// Generic destroy any type of entity if has some specific component(DestroyComponent from example).
    /// </summary>
    public class GenericDestroySystem<TEntity> : ReactiveSystem<TEntity> where TEntity : Entity
    {
        private readonly Context<TEntity> _context;
        private readonly int _componentId;

        private IMatcher<TEntity> _matcher;

        /// <summary>
        /// The collector is built here and passed to the base constructor, so GetTrigger is not
        /// used and throws if called.
        /// </summary>
        public GenericDestroySystem(Context<TEntity> context, int componentId) : base(
            context.CreateCollector(Matcher<TEntity>.AllOf(componentId)))
        {
            _context = context;
            _componentId = componentId;
            _matcher = Matcher<TEntity>.AllOf(_componentId);
        }

        protected override ICollector<TEntity> GetTrigger(IContext<TEntity> context)
        {
            throw new Exception("this should not be called");
        }

        protected override bool Filter(TEntity entity)
        {
            // The component is checked again at execution because it may have been removed since
            // the entity was collected.
            return _matcher.Matches(entity);
        }

        protected override void Execute(List<TEntity> entities)
        {
            foreach (var e in entities)
            {
                e.Destroy();
            }
        }
    }
}
