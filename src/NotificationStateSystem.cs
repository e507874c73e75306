/*
 * Saves the notifications-enabled flag whenever the unique meta NotificationState changes. It uses
 * the key InitNotificationSystem reads at startup, so the player's choice survives restarts. The
 * write happens when this reactive system runs, not at the moment of the replace call.
 */
using System.Collections.Generic;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
    public class NotificationStateSystem : ReactiveSystem<MetaEntity>
    {
        public NotificationStateSystem(Contexts contexts) : base(contexts.meta)
        {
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
            var entity = entities.SingleEntity();
            PersistentStorage.SetBool("tbs.notifications.enabled", entity.notificationState.notificationsEnabled);
        }
    }
}
