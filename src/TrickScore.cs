/*
 * Trick scores: Normal 0, Perfect 1 and Fail 2.
 */
namespace Zalvevex
{
    public enum TrickScore
    {
        Normal,
        Perfect,
        Fail
    }
}
