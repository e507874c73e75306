/*
 * Unique meta count of free awards that can currently be claimed.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Meta]
    [Unique]
    public class FreeAwardsCounterComponent : Entitas.IComponent
    {
        public int value;
    }
}
