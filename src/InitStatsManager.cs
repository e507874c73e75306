/*
 * Calls Init on the shared StatsManager instance once, during the initialize phase of the systems.
 */
using Entitas;
using Zalvevex.Common;

namespace Zalvevex
{
	public class InitStatsManager : IInitializeSystem
	{
		private Contexts _contexts;

		private GameConfig _config;

		public InitStatsManager(Contexts contexts, GameConfig gameConfig)
		{
			_contexts = contexts;
			_config = gameConfig;
		}

		public void Initialize()
		{
			Manager<StatsManager>.Instance.Init();
		}
	}
}
