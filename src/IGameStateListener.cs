/*
 * Listener receiving both the previous and the current GameState on each change.
 */
namespace Zalvevex
{
    public interface IGameStateListener
    {
        void StateChanged(GameState prev, GameState current);
    }
}
