/*
 * Meta component for one experience buff. percentValue is a fraction, so 0.25 adds a quarter.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Meta]
    public class ExperienceBuffComponent : Entitas.IComponent
    {
        public float percentValue;
    }
}
