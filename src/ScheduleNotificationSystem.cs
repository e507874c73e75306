/*
 * Schedules a "FreeAwards" notification one award period after the stored added time, whenever the
 * free-award counter is added or replaced.
 */
using Entitas;
using Zenject;

namespace Zalvevex
{
    internal class ScheduleNotificationSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;
        private GameConfig _config;
        [Inject] private NotificationService _service;

        public ScheduleNotificationSystem(Contexts contexts, GameConfig gameConfig) : base(contexts.meta)
        {
            _contexts = contexts;
            _config = gameConfig;
        }

        protected override ICollector<MetaEntity> GetTrigger(
		    IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.FreeAwardsCounter.Added());    
        }
        
        protected override bool Filter(MetaEntity entity)
        {
            return entity.hasFreeAwardsCounter;
        }
        
        protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
        {
            // Example: with a period of 3600 and added time T, the notification is at T + 3600 s.
            // The time read is the one current when this system runs, so a claim from a full
            // counter has already reset T to the claim time.
            var nextNotificationTime = _contexts.meta.freeAwardsAddedTime.value
                .AddSeconds(_config.freeAwardsConfig.periodRequiredToAddOneAward);
            _service.ScheduleNotification(
                nextNotificationTime, 
                "FreeAwards",
                default(System.DateTime)
                                      );
        }
    }
}
