/*
 * Shows the object when its online state matches ShowWhenOnline, so with ShowWhenOnline false the
 * frame appears only while offline.
 */
using Zalvevex.Common;
using Zalvevex.Network;

namespace Zalvevex.Network
{
	public class NetworkDependentFrame : Base, INetworkStatusListener
    {
        public bool ShowWhenOnline;

		public void NetworkStatusChanged(NetworkStatus current)
		{
			gameObjectCached.SetActive(ShowWhenOnline == current.IsOnline);
		}
	}
}
