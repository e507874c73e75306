/*
 * Binds AnalyticsService in the Zenject container as one shared instance for every injection
 * point.
 */
using Zenject;

namespace Zalvevex
{
    public class AnalyticsInstaller : Installer<AnalyticsInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<AnalyticsService>().AsSingle();
        }
    }
}
