/*
 * Item award kinds: Ball is 0 and Cloth is 1.
 */
namespace Zalvevex
{
    public enum ItemAwardType
    {
        Ball,
        Cloth
    }
}
