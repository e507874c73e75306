/*
 * Zenject installer that binds one shared InAppPopupService for the whole container.
 */
using Zenject;

namespace Zalvevex
{
    public class InAppPopupInstaller : Installer<InAppPopupInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<InAppPopupService>().AsSingle();
        }
    }
}
