using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    /// <summary>
    /// Holds one listener per entity; told when the trick timings indicator is shown or hidden.
    /// </summary>
    [Meta]
    public class ShowTrickTimingsIndicatorListenerComponent : IComponent
    {
        [PrimaryEntityIndex]
        public IShowTrickTimingsIndicatorListener listener;
    }
}
