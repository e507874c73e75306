/*
 * Onboarding states; TotalStates is 6, which equals the count of states before it.
 */
namespace Zalvevex
{
    public enum OnboardingState
    {
        FirstLaunch, GamePlay, CollectExp, StallTrickTutorial,  Powerup, Done, TotalStates
    }
}
