using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    /// <summary>
    /// Unique meta component: the strategy that picks the next trick state instead of the default one.
    /// </summary>
    [Meta]
    [Unique]
    public class TrickStrategyOverrideComponent : IComponent
    {
        public NextStateStrategy instance;
    }
}
