using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    /// <summary>
    /// One entity per unlocked trick, indexed by the trick id.
    /// </summary>
    [Meta]
    public class UnlockedTrickComponent : IComponent
    {
        [PrimaryEntityIndex]
        public string trickId;
        public int trickHash;
    }
}
