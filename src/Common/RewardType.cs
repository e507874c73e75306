/*
 * Reward kinds, numbered implicitly from XP as 0 to Item as 5.
 */
namespace Zalvevex.Common
{
    public enum RewardType
    {
        XP, Coin, Gem, PowerUp, PowerUps, Item
    }
}
