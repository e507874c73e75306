/*
 * Registers ARService with Zenject as one shared instance for all consumers.
 */
using Zalvevex.AR;
using Zenject;

namespace Zalvevex {
    public class ARInstaller : Installer<ARInstaller>
    {
        public override void InstallBindings() {
            Container.Bind<ARService>().AsSingle();
        }
    }
}
