using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
    /// <summary>
    /// While a strategy override is set (a tutorial's script), the trick manager picks tricks with
    /// it; once it is removed, with its default strategy again. The start state picked its first
    /// trick when it was entered, so it is entered again to pick with the strategy now in force.
    /// </summary>
    public class ApplyTrickStrategyOverrideSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;

        public ApplyTrickStrategyOverrideSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.TrickStrategyOverride.AddedOrRemoved());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return true;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            var manager = Manager<TrickManager>.Instance;
            manager.Strategy = _contexts.meta.hasTrickStrategyOverride
                ? _contexts.meta.trickStrategyOverride.instance
                : TrickManager.DefaultStateStrategy;
            if (TrickManager.CurrentState.Definition == manager.startState)
            {
                manager.Restart();
            }
        }
    }
}
