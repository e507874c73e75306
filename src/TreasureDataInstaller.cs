/*
 * Zenject installer that registers the analytics service with the dependency injection container.
 */
using Zenject;

namespace Zalvevex
{
    /// <summary>
    /// Binds one shared TreasureDataService.
    /// </summary>
    public class TreasureDataInstaller : Installer<TreasureDataInstaller>
    {
        public override void InstallBindings()
        {
            // AsSingle gives every class that injects TreasureDataService the same instance from
            // this container.
            Container.Bind<TreasureDataService>().AsSingle();
        }
    }
}
