/*
 * Feature for the daily rewards UI, containing only OpenDailyRewardsPanelSystem; the config
 * argument is not used.
 */
namespace Zalvevex
{
    public class DailyRewardsUISystem : InjectableFeature
    {
        public DailyRewardsUISystem(Contexts contexts, GameConfig config) : base("DailyRewards UI System")
        {
            Add(new OpenDailyRewardsPanelSystem(contexts));
        }
    }
}
