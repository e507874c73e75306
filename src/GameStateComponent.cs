/*
 * Unique meta record of the last game-state transition, holding the previous and current states.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Meta]
    [Unique]
    public class GameStateComponent : Entitas.IComponent
    {
        public GameState previous;
        public GameState current;
    }
}
