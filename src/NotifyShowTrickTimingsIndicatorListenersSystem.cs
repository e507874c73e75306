/*
 * Whenever the show trick timings indicator component is added to or removed from a meta entity,
 * calls every registered indicator listener without arguments, so each listener reads the current
 * indicator state itself.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{
    /// <summary>
    /// Tells every registered listener that the timing indicator was shown, moved or hidden.
    /// </summary>
    public class NotifyShowTrickTimingsIndicatorListenersSystem : ReactiveSystem<MetaEntity>
    {
        readonly IGroup<MetaEntity> _listeners;

        public NotifyShowTrickTimingsIndicatorListenersSystem(Contexts contexts) : base(contexts.meta)
        {
            _listeners = contexts.meta.GetGroup(MetaMatcher.ShowTrickTimingsIndicatorListener);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.ShowTrickTimingsIndicator.AddedOrRemoved());
        }

        protected override bool Filter(MetaEntity entity)
        {
            // Accepts every collected entity, because after a removal the entity no longer has the
            // component and a has-check would drop the hide notification.
            return true;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            foreach (var listenerHolder in _listeners.GetEntities())
            {
                // Runs once per batch, however many entities changed.
                listenerHolder.showTrickTimingsIndicatorListener.listener.ShowTrickTimingsIndicatorLChanged();
            }
        }
    }
}
