/*
 * Performs a game restart through GameRestartService each time a meta entity gets the restart
 * flag, as GameRestartService.FlagGameRestart does.
 */
using System.Collections.Generic;
using Entitas;
using Zenject;

namespace Zalvevex {
	public class StartRestartGameSystem : ReactiveSystem<MetaEntity> {
		private readonly Contexts _contexts;
		/// <summary>
		/// Filled by Zenject field injection, so injection must happen before the first Execute.
		/// </summary>
		[Inject] private readonly GameRestartService _gameRestart;
		public StartRestartGameSystem(Contexts contexts) : base(contexts.meta) {
			_contexts = contexts;
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
			return context.CreateCollector(MetaMatcher.RestartGame);
		}

		protected override bool Filter(MetaEntity entity) {
			return entity.flagRestartGame;
		}

		protected override void Execute(List<MetaEntity> entities) {
			_gameRestart.RestartNow();
		}
	}
}
