/*
 * Unique meta flag that requests the initial offer popup; the show-popup system reacts to it and
 * clears it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Zalvevex.InitialOffer
{
    [Meta]
    [Unique]
    public class InitialOfferShowPopupComponent : IComponent
    {
    }
}
