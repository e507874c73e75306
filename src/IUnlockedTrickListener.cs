/*
 * Listener receiving the count of unlocked tricks, not the trick itself.
 */
namespace Zalvevex
{
    public interface IUnlockedTrickListener
    {
        void TrickUnlocked(int unlockedTricksCount);
    }
}
