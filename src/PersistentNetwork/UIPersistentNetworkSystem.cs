/*
 * Feature that holds the ui-side network systems, currently only ShowRetryLoginSystem.
 */
using Entitas;

namespace Zalvevex.PersistentNetwork
{
    public class UIPersistentNetworkSystem : InjectableFeature
    {
        public UIPersistentNetworkSystem(Contexts contexts) : base("UIPersistentNetwork")
        {
            Add(new ShowRetryLoginSystem(contexts));
        }
    }
}
