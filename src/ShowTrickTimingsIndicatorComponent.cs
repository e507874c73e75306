using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    /// <summary>
    /// Unique meta component: the trick timings indicator is shown for this side.
    /// </summary>
    [Meta]
    [Unique]
    public class ShowTrickTimingsIndicatorComponent : IComponent
    {
        public TrickSide trickSide;
    }
}
