/*
 * When a round finishes, updates the consecutive successful rounds count: a round with enough
 * recorded tricks adds one, and any other finished round resets it to zero.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex {
	public class UpdateConsecutiveSuccessfulRoundsForRateUsSystem : ReactiveSystem<MetaEntity> {

		private Contexts _contexts;

		private GameConfig _gameConfig;

		public UpdateConsecutiveSuccessfulRoundsForRateUsSystem(Contexts contexts, GameConfig gameConfig) : base(contexts.meta) {
			_contexts = contexts;
			_gameConfig = gameConfig;
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
			return context.CreateCollector(MetaMatcher.RoundState);
		}

		protected override bool Filter(MetaEntity entity) {
			return CheckRoundState(entity);
		}

		protected override void Execute(List<MetaEntity> entities) {
			// Example: with a minimum of 5 tricks and a count of 2, a round with 6 tricks gives 3
			// and a round with 4 gives 0; a missing trick history counts as a failed round.
			_contexts.meta.ReplaceConsecutiveSuccessfulRoundsForRateUs(CheckMinTricksInRoundForRateUsSuccess() ? _contexts.meta.consecutiveSuccessfulRoundsForRateUs.value + 1 : 0);
		}

		private bool CheckRoundState(MetaEntity entity) {
			return entity.hasRoundState && entity.roundState.value == RoundState.Finished;
		}

		private bool CheckMinTricksInRoundForRateUsSuccess() {
			return _contexts.meta.hasTrickHistory && _contexts.meta.trickHistory.detail.Count >= _gameConfig.rateUsConfig.minTricksInRoundForRateUsSuccess;
		}
	}
}
