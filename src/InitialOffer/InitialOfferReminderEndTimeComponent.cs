/*
 * Unique meta component that holds the DateTime at which the initial offer reminder ends.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.InitialOffer
{
    [Unique]
    [Meta]
    public class InitialOfferReminderEndTimeComponent : IComponent
    {
        public System.DateTime value;
    }
}
