using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    /// <summary>
    /// Holds one listener per entity; told when the current trick timings change.
    /// </summary>
    [Meta]
    public class CurrentTrickTimingsListenerComponent : IComponent
    {
        [PrimaryEntityIndex]
        public ICurrentTrickTimingsListener listener;
    }
}
