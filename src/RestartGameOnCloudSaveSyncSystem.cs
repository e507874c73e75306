/*
 * When the meta flag for a completed cloud save sync is raised, asks GameRestartService to flag a
 * game restart, which StartRestartGameSystem then carries out.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;
namespace Zalvevex {
    public class RestartGameOnCloudSaveSyncSystem : ReactiveSystem<MetaEntity> {

        private readonly Contexts _contexts;

	    /// <summary>
	    /// Filled by Zenject field injection, so the system must be injected before its first
	    /// Execute.
	    /// </summary>
	    [Inject] 
	    private GameRestartService _restartService;

        public RestartGameOnCloudSaveSyncSystem(Contexts contexts) : base(contexts.meta) {
	        _contexts = contexts;
        }

        protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
	        return context.CreateCollector(MetaMatcher.CloudSaveSyncCompleted);
        }

        protected override bool Filter(MetaEntity entity) {
	        return entity.flagCloudSaveSyncCompleted;
        }

        protected override void Execute(List<MetaEntity> entities) {
	        _restartService.FlagGameRestart();
        }
    }
}
