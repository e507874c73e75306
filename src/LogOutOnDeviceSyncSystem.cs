/*
 * Logs the player out of Facebook whenever the CloudSaveSyncCompleted flag is set on a meta entity
 * and is still set when the system runs.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex {
    public class LogOutOnDeviceSyncSystem : ReactiveSystem<MetaEntity> {
        private readonly Contexts _contexts;

        [Inject]
        private readonly FacebookUtil _fbUtil;

        public LogOutOnDeviceSyncSystem(Contexts contexts) : base(contexts.meta) {
            _contexts = contexts;
        }
        
        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
            return context.CreateCollector(MetaMatcher.CloudSaveSyncCompleted);
        }

        protected override bool Filter(MetaEntity entity) {
            return entity.flagCloudSaveSyncCompleted;
        }

        protected override void Execute(List<MetaEntity> entities) {
            // Performs one logout per Execute, however many entities were collected, passing null
            // as its only argument.
            _fbUtil.Logout(null);
        }
    }
}
