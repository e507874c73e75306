/*
 * Initialize system that restores the reminder end time from persistent storage. If that time is
 * still in the future, it also reactivates the reminder flag.
 */
using System;
using Entitas;
using Zalvevex.Common;

namespace Zalvevex.InitialOffer
{
    public class InitialOfferReminderEndTimeLoadSystem : IInitializeSystem
    {
        private Contexts _contexts;
        
        public InitialOfferReminderEndTimeLoadSystem(Contexts contexts)
        {
            _contexts = contexts;
        }
        
        public void Initialize()
        {
            var initialOfferEndTimeBinary = PersistentStorage.GetLong("tbs.initialOfferEndTime", 0L);
            var initialOfferEndTime = DateTime.FromBinary(initialOfferEndTimeBinary);
            // Zero is the default returned when nothing was saved. In that case no component is
            // set, which leaves the start system free to begin the offer.
            if (initialOfferEndTimeBinary != 0)
            {
                // Replacing the end time triggers the save system, which writes the same value
                // back.
                _contexts.meta.ReplaceInitialOfferReminderEndTime(initialOfferEndTime);
                // An end time already in the past restores only the end time. Its presence alone
                // keeps the start system from offering again.
                if (UnbiasedTime.Instance.Now() < initialOfferEndTime)
                {
                    _contexts.meta.isInitialOfferReminder = true;
                }
            }
        }
    }
}
