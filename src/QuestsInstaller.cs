/*
 * Zenject installer that binds QuestsPersistentData and QuestImplementationFactory as single
 * instances shared within the container.
 */
using Zalvevex.Common;
using Zenject;

namespace Zalvevex
{
    public class QuestsInstaller : Installer<QuestsInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<QuestsPersistentData>().AsSingle();
            Container.Bind<QuestImplementationFactory>().AsSingle();
        }
    }
}
