/*
 * Binds FacebookUtil, FriendsHelperService and FirstFbLoginService as singletons, so every
 * injection point receives the same instance of each.
 */
using Zalvevex.SocialSystems.Services;
using Zalvevex.SocialSystems.Facebook;

using Zenject;

namespace Zalvevex {
    public class SocialServicesInstaller : Installer<SocialServicesInstaller> {
        public override void InstallBindings() {
            Container.Bind<FacebookUtil>().AsSingle();
            Container.Bind<FriendsHelperService>().AsSingle();
            Container.Bind<FirstFbLoginService>().AsSingle();
        }
    }
}
