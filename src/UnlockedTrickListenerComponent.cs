using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    /// <summary>
    /// Holds one listener per entity; told when a trick gets unlocked.
    /// </summary>
    [Meta]
    public class UnlockedTrickListenerComponent : IComponent
    {
        [PrimaryEntityIndex]
        public IUnlockedTrickListener listener;
    }
}
