/*
 * Unique flag in the meta context that marks the current launch as a first session.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Meta, Unique]
    public class FirstSessionComponent : IComponent
    {
    }
}
