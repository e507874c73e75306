/*
 * Calls NotificationService.AskForNotifications each time the free-award request flag is raised.
 * RequestFreeAwardSystem lowers that flag, and this system reacts only to its addition, so it runs
 * once per request.
 */
using Entitas;
using Zenject;

namespace Zalvevex
{
    internal class InitNotificationsSystem : ReactiveSystem<MetaEntity>
    {
        private Contexts _contexts;
        private GameConfig _config;
        [Inject] private NotificationService _service;

        public InitNotificationsSystem(Contexts contexts, GameConfig gameConfig) : base(contexts.meta)
        {
            _contexts = contexts;
            _config = gameConfig;
        }

        protected override ICollector<MetaEntity> GetTrigger(
		    IContext<MetaEntity> context)
        {
            return context.CreateCollector(MetaMatcher.RequestFreeAward.Added());    
        }
        
        protected override bool Filter(MetaEntity entity)
        {
            return entity.flagRequestFreeAward;
        }
        
        protected override void Execute(System.Collections.Generic.List<MetaEntity> entities)
        {
            _service.AskForNotifications();
        }
    }
}
