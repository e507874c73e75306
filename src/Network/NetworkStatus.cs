/*
 * Holds three availability flags; being online needs the internet and the server, but not the team
 * service.
 */
namespace Zalvevex.Network
{
	public class NetworkStatus
	{
		public bool InternetConnectionAvailable;
		public bool ServerAvailable;
		public bool TeamServiceAvailable;

		public bool IsOnline { get { return InternetConnectionAvailable && ServerAvailable; } }
		
	}
}
