/*
 * Meta component; each entity carrying it receives every network status change.
 */
using Entitas;

namespace Zalvevex.Network
{
	[Meta]
	public class NetworkStatusListenerComponent : IComponent
	{
		public INetworkStatusListener listener;
	}
}
