// Stand-in for Zenject's installers (Zenject is not served here): Installer<T>, MonoInstaller.
using UnityEngine;

namespace Zenject
{
    public abstract class InstallerBase
    {
        [Inject] private DiContainer _container;

        protected DiContainer Container { get { return _container; } }

        public abstract void InstallBindings();
    }

    public abstract class Installer<TDerived> : InstallerBase where TDerived : Installer<TDerived>
    {
        // Creates the installer through the container (so it gets Container) and runs it.
        public static void Install(DiContainer container)
        {
            container.Instantiate<TDerived>().InstallBindings();
        }
    }

    public abstract class MonoInstaller : MonoBehaviour
    {
        [Inject] private DiContainer _container;

        protected DiContainer Container { get { return _container; } }

        public abstract void InstallBindings();
    }
}
