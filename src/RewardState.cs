/*
 * Reward states, numbered implicitly from Future as 0 to Taken as 3.
 */
namespace Zalvevex
{
    public enum RewardState
    {
        Future, Current, Ready, Taken
    }
}
