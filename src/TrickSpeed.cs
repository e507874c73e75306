/*
 * Trick speeds: Slow 0, Medium 1 and Fast 2.
 */
namespace Zalvevex
{
    public enum TrickSpeed
    {
        Slow,
        Medium,
        Fast
    }
}
