/*
 * UI component linking an entity to a daily rewards panel that OpenDailyRewardsPanelSystem opens.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Ui]
    public class DailyRewardsPanelComponent : IComponent
    {
        public IDailyRewardsPanel instance;
    }
}
