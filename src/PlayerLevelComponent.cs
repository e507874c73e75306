/*
 * Unique meta component that holds the player's level as a plain integer.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Unique]
    [Meta]
    public class PlayerLevelComponent : Entitas.IComponent
    {
        public int value;
    }
}
