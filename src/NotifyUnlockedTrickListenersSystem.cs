using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{
    /// <summary>
    /// Tells every registered listener the new number of unlocked tricks when tricks unlock.
    /// </summary>
    public class NotifyUnlockedTrickListenersSystem : ReactiveSystem<MetaEntity>
    {
        readonly IGroup<MetaEntity> _unlockedTricks;
        readonly IGroup<MetaEntity> _listeners;

        public NotifyUnlockedTrickListenersSystem(Contexts contexts) : base(contexts.meta)
        {
            _unlockedTricks = contexts.meta.GetGroup(MetaMatcher.UnlockedTrick);
            _listeners = contexts.meta.GetGroup(MetaMatcher.UnlockedTrickListener);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.UnlockedTrick.Added());
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasUnlockedTrick;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            var count = _unlockedTricks.count;
            // Copied into an array so listeners may change the group while being notified.
            foreach (var listenerHolder in _listeners.GetEntities())
            {
                listenerHolder.unlockedTrickListener.listener.TrickUnlocked(count);
            }
        }
    }
}
