/*
 * UI component that links an entity to the reminder button's panel view for Open and Close calls.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.InitialOffer
{
    [Ui]
    public class InitialOfferReminderButtonComponent : IComponent
    {
        public IPanelView instance;
    }
}
