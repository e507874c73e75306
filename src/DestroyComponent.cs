/*
 * Flag component, accessed as flagDestroy, available in the meta, UI, analytics and requests
 * contexts.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Meta, Ui, Analytics, Requests, CustomPrefix("flag")]
    public class DestroyComponent : IComponent { }
}
