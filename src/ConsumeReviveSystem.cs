/*
 * When the meta revive state becomes Consumed, revives the round, releases the trick input through
 * TrickManager and adds one to the consumed revive count.
 */
using System.Collections.Generic;
using Entitas;

namespace Zalvevex {
	public class ConsumeReviveSystem: ReactiveSystem<MetaEntity> {
		private Contexts _contexts;

		public ConsumeReviveSystem(Contexts contexts) : base(contexts.meta) {
			_contexts = contexts;
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context) {
			return context.CreateCollector(MetaMatcher.ReviveState.Added());
		}

		protected override bool Filter(MetaEntity entity) {
			return entity.hasReviveState && entity.reviveState.current == ReviveState.Consumed;
		}

		protected override void Execute(List<MetaEntity> entities) {
			RoundManager.ReviveRound();
			TrickManager.ProcessButtonUp(true);
			// Read without a has-check, so the unique ConsumedRevives component must already
			// exist; e.g. a count of 1 becomes 2.
			var revives = _contexts.meta.consumedRevives.count;
			_contexts.meta.ReplaceConsumedRevives(revives + 1);
		}
	}
}
