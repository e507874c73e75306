/*
 * Top-level network feature. It adds the meta-side systems before the ui-side ones, so their parts
 * execute in that order.
 */
using Entitas;
using Zalvevex.PersistentNetwork;

namespace Zalvevex
{
    public class PersistentNetworkSystem : InjectableFeature
    {
        public PersistentNetworkSystem(Contexts contexts) : base("PersistentNetworkSystem")
        {
            Add(new MetaPersistentNetworkSystem(contexts));
            Add(new UIPersistentNetworkSystem(contexts));
        }
    }
}
