using Entitas;

namespace Zalvevex.PersistentNetwork
{
    /// <summary>
    /// Listen bootstrapper, then start our system to check if network is ok.
    /// </summary>
    public class InitPersistentNetworkSystem : IInitializeSystem
    {
        private readonly Contexts _contexts;

        public InitPersistentNetworkSystem(Contexts contexts)
        {
            _contexts = contexts;
        }

        public void Initialize()
        {
            BootStrapper.BootNetwork += () => { _contexts.meta.flagCheckNetworkStatus = true; };
        }
    }
}
