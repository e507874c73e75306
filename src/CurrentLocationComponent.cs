/*
 * Unique meta component that holds the one current Location value for the game.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Meta]
    [Unique]
    public class CurrentLocationComponent : IComponent
    {
        public Location value;
    }
}
