/*
 * Feature grouping the stats systems, run in the order added. The stats manager and round counter
 * are set up first, then duration, trick history and fail reason are collected, and finally the
 * rounds counter is updated and saved.
 */
using Entitas;

namespace Zalvevex {
    public class StatsSystem : InjectableFeature {
        public StatsSystem(Contexts contexts, GameConfig config) : base("StatsSystem") {
            Add(new InitStatsManager(contexts, config));
            Add(new InitPlayerTotalRoundsCounterSystem(contexts));
            Add(new CollectRoundDurationSystem(contexts));
            Add(new Zalvevex.Stats.TrickHistory.CollectTrickHistorySystem(contexts));
            Add(new CollectLastFailReasonSystem(contexts));
            Add(new UpdatePlayerTotalRoundsCounterSystem(contexts));
            Add(new SavePlayerTotalRoundsCounterSystem(contexts));
        }
    }
}
