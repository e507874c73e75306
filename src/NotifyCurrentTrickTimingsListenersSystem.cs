/*
 * Reacts when the current trick timings component is added to a meta entity and passes its four
 * bounds to every entity holding a timings listener. The bounds are passed in the order min
 * success, min perfect, max perfect, max success.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{
    /// <summary>
    /// Hands every registered listener the new timing window of the current trick.
    /// </summary>
    public class NotifyCurrentTrickTimingsListenersSystem : ReactiveSystem<MetaEntity>
    {
        readonly IGroup<MetaEntity> _listeners;

        public NotifyCurrentTrickTimingsListenersSystem(Contexts contexts) : base(contexts.meta)
        {
            _listeners = contexts.meta.GetGroup(MetaMatcher.CurrentTrickTimingsListener);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.CurrentTrickTimings);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasCurrentTrickTimings;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // SingleEntity throws unless exactly one entity was collected, so the timings are
            // expected on a single entity.
            var timings = entities.SingleEntity().currentTrickTimings;
            // GetEntities returns an array snapshot, so a listener added or removed during the
            // loop does not disturb it.
            foreach (var listenerHolder in _listeners.GetEntities())
            {
                listenerHolder.currentTrickTimingsListener.listener.CurrentTrickTimingsChanged(
                    timings.minSuccess, timings.minPerfect, timings.maxPerfect, timings.maxSuccess);
            }
        }
    }
}
