/*
 * Listener receiving the new notification state as a bool.
 */
namespace Zalvevex
{
    public interface INotificationStateListener
    {
        void NotificationStateChanged(bool newState);
    }
}
