/*
 * Two currency kinds: Coins is 0 and Gems is 1.
 */
namespace Zalvevex
{
    public enum CurrencyType
    {
        Coins,
        Gems
    }
}
