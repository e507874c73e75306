/*
 * Game-state feature: set the initial state, then apply change requests, then notify listeners of
 * the resulting transition.
 */
using Entitas;
using Zenject;

namespace Zalvevex
{
    public class GameStateSystem : InjectableFeature
    {
        public GameStateSystem(Contexts contexts, GameConfig config) : base("GameMode")
        {
            Add(new InitGameStateSystem(contexts));
            Add(new HandleGameStateChangeRequest(contexts));
            Add(new NotifyGameStateListenersSystem(contexts));
        }
    }
}
