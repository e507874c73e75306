/*
 * Binds one shared GameStateService, which the game-state systems get by injection.
 */
using Zenject;

namespace Zalvevex
{
    public class GameStateInstaller : Installer<GameStateInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<GameStateService>().AsSingle();
        }
    }
}
