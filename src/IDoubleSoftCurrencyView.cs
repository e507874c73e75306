/*
 * View contract that fires double soft currency visuals for a coin value.
 */
namespace Zalvevex
{
    public interface IDoubleSoftCurrencyView
    {
        void FireDoubleSoftCurrencyVisuals(int coinsValue);
    }
}
