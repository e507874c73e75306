/*
 * Unique meta flag requesting a revive paid with gems.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex {
    [Meta]
    [Unique]
    [CustomPrefix("flag")]
    public class ReviveHCPurchaseRequestComponent : IComponent { }
}
