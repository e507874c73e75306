/*
 * Meta component that attaches a notification state listener to an entity.
 */
using Entitas;

namespace Zalvevex
{
    [Meta]
    public class NotificationStateListenerComponent : IComponent
    {
        public INotificationStateListener listener;
    }
}
