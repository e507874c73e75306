/*
 * Groups the meta-side network systems: the bootstrap hook, the network status check and the
 * poor-network request blocker. They run in the order added.
 */
using Entitas;

namespace Zalvevex.PersistentNetwork
{
    public class MetaPersistentNetworkSystem : InjectableFeature
    {
        public MetaPersistentNetworkSystem(Contexts contexts) : base("MetaPersistentNetworkSystem")
        {
            Add(new InitPersistentNetworkSystem(contexts));
            Add(new Network.CheckNetworkStatusSystem(contexts));
            Add(new BlockEndlessOnPoorNetworkSystem(contexts));
        }
    }
}
