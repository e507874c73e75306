/*
 * Feature grouping the analytics systems; it holds only CollectConvertCurrencyEventSystem, built
 * with the shared contexts and game config.
 */
namespace Zalvevex
{
    public class AnalyticsSystem : InjectableFeature
    {
        public AnalyticsSystem(Contexts contexts, GameConfig config)
        {
            Add(new Analytics.CollectConvertCurrencyEventSystem(contexts, config));
        }
    }
}
