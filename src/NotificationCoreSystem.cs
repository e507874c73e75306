/*
 * Groups the notification systems into one injectable feature, run in the order added: init,
 * state, state listeners, then registration.
 */
using Entitas;
using Zenject;

namespace Zalvevex
{
	public class NotificationCoreSystem : InjectableFeature
    {
        public NotificationCoreSystem(Contexts contexts, GameConfig config)
        {
            Add(new InitNotificationSystem(contexts));
            Add(new NotificationStateSystem(contexts));
            Add(new NotificationStateListenerSystem(contexts));
            Add(new RegisterForNotificationSystem(contexts));
        }
    }
}
