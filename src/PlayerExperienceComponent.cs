/*
 * Unique meta component that holds the player's experience as a SecureInt.
 */
using Entitas.CodeGeneration.Attributes;
using Zalvevex.Common;

namespace Zalvevex
{
    [Meta]
    [Unique]
    public class PlayerExperienceComponent : Entitas.IComponent
    {
        public SecureInt value;
    }
}
