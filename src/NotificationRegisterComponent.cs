/*
 * Unique meta flag with no data, accessed through the flag prefix.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Meta, Unique, CustomPrefix("flag")]
    public class NotificationRegisterComponent : IComponent
    {
    }
}
