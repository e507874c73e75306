/*
 * Registers BuffFactory in the Zenject container as one shared instance for everything that
 * requests it.
 */
using Zenject;

namespace Zalvevex
{
    public class AppearanceInstaller : Installer<AppearanceInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<BuffFactory>().AsSingle();
        }
    }
}
