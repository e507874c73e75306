/*
 * Groups the notification core and UI features so they are added to the game together.
 */
namespace Zalvevex
{
    public class NotificationSystem : InjectableFeature
    {
        public NotificationSystem(Contexts contexts, GameConfig config)
        {
            Add(new NotificationCoreSystem(contexts, config));
            Add(new NotificationUiSystem(contexts, config));
        }
    }
}
