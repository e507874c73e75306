/*
 * Loads the persisted total-rounds counter into the meta context at startup. It uses the same
 * storage key that SavePlayerTotalRoundsCounterSystem writes, so
 * UpdatePlayerTotalRoundsCounterSystem always has a value to increment.
 */
using Entitas;
using UnityEngine;
using Zalvevex.Common;

namespace Zalvevex
{
	public class InitPlayerTotalRoundsCounterSystem : IInitializeSystem
	{
		private Contexts _contexts;

		public InitPlayerTotalRoundsCounterSystem(Contexts contexts)
		{
			_contexts = contexts;
		}

		public void Initialize()
		{
			if (PersistentStorage.HasKey("tbs.playerTotalRoundsCounter"))
			{
				PlayerTotalRoundsCounterComponent val = PersistentStorage.GetObject<PlayerTotalRoundsCounterComponent>("tbs.playerTotalRoundsCounter");
				// A stored key whose object reads back as null falls through to the default of 0.
				if (val != null)
				{
					_contexts.meta.ReplacePlayerTotalRoundsCounter(val.value);
					return;
				}
			}
			int defaultValue = 0;
			_contexts.meta.ReplacePlayerTotalRoundsCounter(defaultValue);
		}
	}
}
