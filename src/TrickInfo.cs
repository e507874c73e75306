/*
 * Trick statistics pairing a count with a count of successes.
 */
namespace Zalvevex
{
    public struct TrickInfo
    {
        public int count;
        public int successes;
    }
}
