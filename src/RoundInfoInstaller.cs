/*
 * Binds RoundInfoService as one shared instance in the Zenject container.
 */
using Zenject;

namespace Zalvevex {
    public class RoundInfoInstaller : Installer<RoundInfoInstaller> {
        public override void InstallBindings() {
            Container.Bind<Stats.RoundInfoService>().AsSingle();
        }
    }
}
