using Zenject;

namespace Zalvevex
{
    /// <summary>
    /// Binds one shared TricksService.
    /// </summary>
    public class TricksInstaller : Installer<TricksInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<TricksService>().AsSingle();
        }
    }
}
