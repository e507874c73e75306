/*
 * Daily rewards panel contract whose only method is Open.
 */
namespace Zalvevex
{
    public interface IDailyRewardsPanel
    {
        void Open();
    }
}
