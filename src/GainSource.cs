/*
 * Gain sources: Default is 0 and Endless is 1.
 */
namespace Zalvevex
{
    public enum GainSource
    {
        Default,
        Endless
    }
}
