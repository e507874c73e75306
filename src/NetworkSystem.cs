/*
 * Groups the network systems. On a status change, listeners are notified before the lost-network
 * popup check runs, in the order added.
 */
using Entitas;
using Zalvevex.Network;
using Zenject;

namespace Zalvevex
{
	public class NetworkSystem : Feature
    {
        public NetworkSystem(Contexts contexts) : base("Network")
		{
			Add(new InitNetworkStatusSystem(contexts));
			Add(new NotifyNetworkStatusListenerSystem(contexts));
			Add(new NotifyPoorNetworkListenerSystem(contexts));
			Add(new NotifyLostNetworkSystem(contexts));
		}
    }
}
