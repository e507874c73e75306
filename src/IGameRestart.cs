/*
 * Contract whose single method, OnGameRestart, is called on a game restart.
 */
namespace Zalvevex
{
    public interface IGameRestart
    {
        void OnGameRestart();
    }
}
