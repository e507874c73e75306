/*
 * Adds one to the total-rounds counter each time the round state becomes Finished. The counter
 * must already exist, which InitPlayerTotalRoundsCounterSystem ensures at startup.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex
{
	public class UpdatePlayerTotalRoundsCounterSystem : ReactiveSystem<MetaEntity>
	{
		private Contexts _contexts;

		public UpdatePlayerTotalRoundsCounterSystem(Contexts contexts) : base(contexts.meta)
		{
			_contexts = contexts;
		}

		protected override ICollector<MetaEntity> GetTrigger(IContext<MetaEntity> context)
		{
			return context.CreateCollector(MetaMatcher.RoundState);
		}

		protected override bool Filter(MetaEntity entity)
		{
			return entity.hasRoundState && entity.roundState.value == RoundState.Finished;
		}

		protected override void Execute(List<MetaEntity> entities)
		{
			// Example: a counter of 7 becomes 8, and the save system persists the replaced value.
			_contexts.meta.ReplacePlayerTotalRoundsCounter(_contexts.meta.playerTotalRoundsCounter.value + 1);
		}
	}
}
