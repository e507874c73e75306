/*
 * Binds SoundsService as one shared instance in the Zenject container.
 */
using Zenject;

namespace Zalvevex {
    public class SoundsServiceInstaller : Installer<SoundsServiceInstaller> {
        public override void InstallBindings() {
            Container.Bind<SoundsService>().AsSingle();
        }
    }
}
