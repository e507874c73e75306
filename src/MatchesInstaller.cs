/*
 * Registers the five matches services in the Zenject container as single instances. Every system
 * and view that injects one of them shares that instance, along with its single MatchManager
 * subscription.
 */
using Zalvevex;
using Zalvevex.Common;
using Zalvevex.Common.Account;
using Zalvevex.Common.Data;
using Zalvevex.EntitasExtensions;
using Zalvevex.Http;
using Zalvevex.Matches;
using Zalvevex.Node;
using Entitas;
using Zenject;

namespace Zalvevex
{
    public class MatchesInstaller : Installer<MatchesInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<CurrentMatchStatusService>().AsSingle();
            Container.Bind<AddScoreService>().AsSingle();
            Container.Bind<RefreshScoreService>().AsSingle();
            Container.Bind<TeamHelperService>().AsSingle();

            Container.Bind<MatchesUIService>().AsSingle();
        }
    }
}
