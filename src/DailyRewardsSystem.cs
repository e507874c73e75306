/*
 * Top-level daily rewards feature that only nests DailyRewardsUISystem, passing the same contexts
 * and config.
 */
namespace Zalvevex
{
    public class DailyRewardsSystem : InjectableFeature
    {
        public DailyRewardsSystem(Contexts contexts, GameConfig config) : base("DailyRewards System")
        {
            Add(new DailyRewardsUISystem(contexts, config));
        }
    }
}
