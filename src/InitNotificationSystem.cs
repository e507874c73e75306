/*
 * At startup, copies the saved notifications-enabled flag into the meta NotificationState,
 * defaulting to true if it was never saved. It then cancels every configured notification id.
 */
using Entitas;
using Zalvevex.Common;
using Zenject;

namespace Zalvevex
{
    public class InitNotificationSystem : IInitializeSystem
    {
        private readonly Contexts _contexts;

        [Inject]
        private readonly NotificationService _service;

        public InitNotificationSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Initialize()
        {
            var isEnable = PersistentStorage.GetBool("tbs.notifications.enabled", true);
            _contexts.meta.ReplaceNotificationState(isEnable);
            _service.CancelNotifications();
        }
    }
}
