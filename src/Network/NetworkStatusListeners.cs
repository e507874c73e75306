/*
 * Two callbacks: one for network status changes, one for the poor-connection flag.
 */
namespace Zalvevex.Network {

    public interface INetworkStatusListener {
        void NetworkStatusChanged(NetworkStatus current);
    }

    public interface IPoorNetworkListener {
        void NotifyNetworkCondition(bool isPoorNetwork);
    }
}
