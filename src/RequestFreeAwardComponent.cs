/*
 * Unique meta flag raised by FreeAwardsService to claim one free award.
 */
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex
{
    [Meta]
    [Unique, CustomPrefix("flag")]
    public class RequestFreeAwardComponent : Entitas.IComponent
    {
    }
}
