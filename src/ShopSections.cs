/*
 * Shop sections, numbered implicitly from powerups as 0 to coins as 3.
 */
namespace Zalvevex
{
    public enum ShopSections
    {
        powerups,
        ads,
        gems,
        coins
    }
}
