/*
 * Binds AwardsService in the Zenject container as one shared instance, so the button and the
 * systems use the same service.
 */
using Zenject;

namespace Zalvevex
{
    public class AwardsInstaller : Installer<AwardsInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<AwardsService>().AsSingle();
        }
    }
}
