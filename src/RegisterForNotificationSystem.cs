/*
 * Collects meta entities when the NotificationRegister flag is added, which
 * NotificationService.RegisterForNotifications does after the player agrees. Filter passes only
 * entities whose flag is still set.
 */
using System;
using System.Collections.Generic;
using Entitas;

namespace Zalvevex
{
    public class RegisterForNotificationSystem : ReactiveSystem<MetaEntity>
    {
        private readonly Contexts _contexts;
        private readonly Action _action;
        public RegisterForNotificationSystem(Contexts contexts) : base(contexts.meta)
        {
            _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.NotificationRegister);
        }

        protected override bool Filter(MetaEntity entity)
        {
            return entity.flagNotificationRegister;
        }

        protected override void Execute(List<MetaEntity> entities)
        {
        }
    }
}
