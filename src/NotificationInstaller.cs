/*
 * Binds one shared NotificationService instance for the notification systems to receive by
 * injection.
 */
using Zenject;

namespace Zalvevex
{
    public class NotificationInstaller : Installer<NotificationInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<NotificationService>().AsSingle();
        }
    }
}
