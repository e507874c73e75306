/*
 * Feature that wires the initial offer systems in order. The start system comes before the button
 * show system, and both trigger on game state changes. So on the same change, the reminder flag
 * just set by the start system is already true when the show system's filter runs, and the button
 * opens at once.
 */
using Zenject;
using Zalvevex.InitialOffer;

namespace Zalvevex
{
    public class InitialOfferSystem : InjectableFeature
    {
        public InitialOfferSystem(Contexts contexts, GameConfig config) : base("InitialOffer")
        {
            Add(new InitialOfferStartSystem(contexts, config));
            Add(new InitialOfferShowPopupSystem(contexts, config));
            
            Add(new InitialOfferReminderButtonShowSystem(contexts));
            Add(new InitialOfferReminderButtonHideSystem(contexts));
            Add(new InitialOfferReminderEndTimeLoadSystem(contexts));
            Add(new InitialOfferReminderEndTimeSaveSystem(contexts));
            Add(new InitialOfferReminderTimeoutSystem(contexts));
        }
    }
}
