/*
 * Meta component; each entity carrying it receives poor-network condition changes.
 */
using Entitas;

namespace Zalvevex.Network
{
	[Meta]
	public class PoorNetworkListenerComponent : IComponent
	{
		public IPoorNetworkListener listener;
	}
}
