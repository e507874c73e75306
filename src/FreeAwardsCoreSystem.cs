/*
 * Groups the free-award systems in a fixed order: load the values, grant awards over time, persist
 * both values, notify listeners, reschedule the notification, then handle claims. The changes a
 * claim makes are saved and announced by the earlier systems on their next run.
 */
using Zenject;

namespace Zalvevex
{
    public class FreeAwardsCoreSystem : InjectableFeature
    {
        public FreeAwardsCoreSystem(Contexts contexts, GameConfig config) : base("Free Awards Core System")
        {
            Add(new InitFreeAwardsSystem(contexts, config));
            Add(new GiveFreeAwardsSystem(contexts, config));
            Add(new SaveFreeAwardsAddedTimeSystem(contexts, config));
            Add(new SaveFreeAwardsCounterSystem(contexts, config));
            Add(new NotifyListenersFreeAwardsAddedTimeSystem(contexts, config));
            Add(new NotifyListenersFreeAwardsCounterSystem(contexts, config));
            Add(new ScheduleNotificationSystem(contexts, config));
            Add(new RequestFreeAwardSystem(contexts, config));
        }
    }
}
