using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    /// <summary>
    /// Unique meta component holding the hashes of the unlocked tricks.
    /// </summary>
    [Meta]
    [Unique]
    public class UnlockedTrickCacheComponent : IComponent
    {
        public HashSet<int> instance;
    }
}
