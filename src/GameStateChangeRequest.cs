/*
 * Unique request naming the state that HandleGameStateChangeRequest switches to.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Requests]
    [Unique]
    public class GameStateChangeRequest : Entitas.IComponent
    {
        public GameState desiredState;
    }
}
