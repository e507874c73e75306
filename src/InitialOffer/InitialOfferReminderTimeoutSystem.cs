/*
 * Per-frame system that clears the reminder flag once the unbiased current time reaches the stored
 * end time. Removing the flag is what triggers the hide system to close the buttons.
 */
using Entitas;
using Zenject;

namespace Zalvevex.InitialOffer
{
    public class InitialOfferReminderTimeoutSystem : IExecuteSystem
    {
        private readonly Contexts _contexts;

        public InitialOfferReminderTimeoutSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Execute()
        {
           // The end time is checked only while the flag is set, so once cleared the flag stays
           // off until the load or start system sets it again.
           if (_contexts.meta.isInitialOfferReminder && 
               _contexts.meta.hasInitialOfferReminderEndTime && 
               UnbiasedTime.Instance.Now() >= _contexts.meta.initialOfferReminderEndTime.value)
           {
               _contexts.meta.isInitialOfferReminder = false;
           }
        }
    }
}
