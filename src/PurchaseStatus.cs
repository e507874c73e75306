/*
 * Purchase outcomes: Completed 0, Canceled 1, Refunded 2 and NotEnoughMoney 3.
 */
namespace Zalvevex
{
    public enum PurchaseStatus
    {
        Completed,
        Canceled,
        Refunded,
        NotEnoughMoney
    }
}
