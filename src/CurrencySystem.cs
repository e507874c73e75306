/*
 * Feature holding the currency conversion system, built with the shared contexts and game config.
 */
namespace Zalvevex
{
    public class CurrencySystem : InjectableFeature
    {
        public CurrencySystem(Contexts contexts, GameConfig config)
        {
            Add(new ConvertCurrencySystem(contexts, config));
        }
    }
}
