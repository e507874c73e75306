/*
 * Whenever the unique meta NotificationState is added or replaced, passes its enabled value to
 * every entity with a NotificationStateListener. The listener group is created once in the
 * constructor and is kept up to date, so listeners added later are still reached.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{
    public class NotificationStateListenerSystem : ReactiveSystem<MetaEntity>
    {
        private readonly IGroup<MetaEntity> _listenersGroup;

        public NotificationStateListenerSystem(Contexts contexts) : base(contexts.meta)
        {
            _listenersGroup = contexts.meta.GetGroup(MetaMatcher.NotificationStateListener);
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.NotificationState);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasNotificationState;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
            // SingleEntity requires exactly one collected entity, which holds because
            // NotificationState is unique.
            var entity = entities.SingleEntity();

            var listeners = _listenersGroup.GetEntities();

            foreach (var meta in listeners)
            {
                meta.notificationStateListener.listener.NotificationStateChanged(entity.notificationState.notificationsEnabled);
            }
        }
    }
}
