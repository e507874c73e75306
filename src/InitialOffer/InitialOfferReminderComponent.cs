/*
 * Unique meta flag that is set while the initial offer reminder is active and cleared when it ends
 * or is claimed.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.InitialOffer
{
    [Meta]
    [Unique]
    public class InitialOfferReminderComponent : IComponent
    {
    }
}
