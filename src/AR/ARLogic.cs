/*
 * Three Entitas systems keep the meta context's AR state and its listeners in step. InitARSystem
 * turns the unique AR flag off at startup. NotifyARListenersSystem reacts whenever that flag is
 * set or cleared and passes its current value to every entity holding an IARListener.
 * NotifyRepositionListenersSystem forwards each reposition request's position to every reposition
 * listener, then flags the request for destruction. A listener registered after a flag change only
 * hears later changes, because adding a listener does not trigger the notification.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Zalvevex.AR
{
    public class InitARSystem : IInitializeSystem
    {
        readonly Contexts _contexts;

        public InitARSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Initialize()
        {
            // Sets the unique flag off, so the AR state starts disabled.
            _contexts.meta.flagAR = false;
        }
    }

    public class NotifyARListenersSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;
        readonly IGroup<MetaEntity> _group;

        public NotifyARListenersSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;

            _group = _contexts.meta.GetGroup(MetaMatcher.ARListener);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            // AddedOrRemoved fires both when flagAR turns on and when it turns off; a plain Added
            // trigger would miss the switch back to false.
            return context.CreateCollector(MetaMatcher.AR.AddedOrRemoved());
        }

        protected override bool Filter(MetaEntity entity)
        {
            // The flag entity carries no data to check, so every collected change passes; Execute
            // reads the context flag instead.
            return true;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            var metaEntities = _group.GetEntities();
            foreach (var listener in metaEntities)
            {
                // The collected entities are ignored and the current flag value is sent once per
                // listener, so an on-then-off within one frame is reported only as false.
                listener.aRListener
                        .listener
                        .ARStateChanged(_contexts.meta.flagAR);
            }
        }
    }

    public class NotifyRepositionListenersSystem : ReactiveSystem<MetaEntity>
    {
        readonly Contexts _contexts;
        readonly IGroup<MetaEntity> _group;

        public NotifyRepositionListenersSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;

            _group = _contexts.meta.GetGroup(MetaMatcher.ARRepositionListener);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            // The default trigger is Added, so each new request entity is collected once.
            return context.CreateCollector(MetaMatcher.RequestARReposition);
        }

        protected override bool Filter(MetaEntity entity)
        {
            // Drops a request whose component was removed before the system ran.
            return entity.hasRequestARReposition;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            var metaEntities = _group.GetEntities();
            foreach (var request in entities)
            {
                // With N requests and M listeners, each listener gets N calls in request order;
                // with no listeners the requests are still flagged for destruction.
                foreach (var metaEntity in metaEntities)
                {
                    metaEntity.aRRepositionListener
                        .listener
                        .Repositioned(request.requestARReposition.newPos);
                }

                request.flagDestroy = true;
            }
        }
    }
}
