/*
 * Pings an address in a coroutine to decide whether the internet is reachable, retries after
 * timeouts and publishes the result into the meta context. Setting the check flag lets
 * CheckNetworkStatusSystem call PingAndCheckConnection. The final result clears the flag, so a
 * later StartCheckingNetwork triggers a new check. Retries share _retriesConsumed, which every
 * final result resets to zero.
 */
using System.Collections;
using Zalvevex.Common;
using UnityEngine;
using Zenject;

namespace Zalvevex.Network
{
	public class CheckNetworkStatusService
	{
		private Contexts _contexts;
		private NetworkConfig _networkConfig;
		private int _retriesConsumed;

		protected bool _hasNetworkConnection;
		protected bool _firstCheck;

		[Inject]
		public CheckNetworkStatusService(Contexts contexts, GameConfig config)
		{
			_contexts = contexts;
			_networkConfig = config.networkConfig;
		}

		public void StartCheckingNetwork()
		{
			_contexts.meta.flagCheckNetworkStatus = true;
		}

		public void EndCheckingNetwork()
		{
			_contexts.meta.flagCheckNetworkStatus = false;
		}

		public void PingAndCheckConnection(string ip = null)
		{
			Manager<AsyncHelper>.Instance.StartCoroutine(CheckRoutine(ip ?? _networkConfig.pingAddress));
		}

		public IEnumerator CheckRoutine(string ip = null)
		{
			float startTime = Time.realtimeSinceStartup;
			// With no address given (the config's pingAddress is passed), a fixed public address is pinged.
			Ping ping = new Ping( string.IsNullOrEmpty(ip) ? "8.8.8.8" : ip );

			yield return null;

			while (true)
			{
				// A finished ping with a negative time has not succeeded, so the loop keeps
				// waiting until the timeout.
				if (ping.isDone && ping.time >= 0)
				{
					_contexts.meta.ReplacePoorNetwork(false);
					NetworkConnectionChanged(true);
					_retriesConsumed = 0;
					yield break;
				}
				if (Time.realtimeSinceStartup - startTime > _networkConfig.timeout)
				{
					// With retryCount 2, the first two timeouts each mark the network poor and
					// schedule a retry 15 seconds later; the third reports no connection, which
					// makes three attempts in total.
					if (_retriesConsumed >= _networkConfig.retryCount)
					{
						NetworkConnectionChanged(false);
						_retriesConsumed = 0;
						yield break;
					}
					_retriesConsumed++;
					_contexts.meta.ReplacePoorNetwork(true);
					Zalvevex.Common.Timer.InvokeDelayed(15f, delegate() {
						PingAndCheckConnection(ip);
					});
					yield break;
				}

				yield return null;
			}
		}

		private void NetworkConnectionChanged(bool value)
		{
			EndCheckingNetwork();

			// The first result is always published; after that, only a change of connection state
			// is.
			if ((value != _hasNetworkConnection && _firstCheck) || !_firstCheck)
			{
				_hasNetworkConnection = value;
				InvokeCallbacks();
			}

			_firstCheck = true;
		}

		private void InvokeCallbacks()
		{
			bool server = false;
			bool teamSevice = true;

			// Keeps the server and team-service flags from the current status. With no status yet,
			// the server counts as unavailable and the team service as available.
			if(_contexts.meta.hasCurrentNetworkStatus)
            {
				teamSevice = _contexts.meta.currentNetworkStatus.status.TeamServiceAvailable;
				server = _contexts.meta.currentNetworkStatus.status.ServerAvailable;
			}

			_contexts.meta.ReplaceCurrentNetworkStatus(new NetworkStatus()
			{
				InternetConnectionAvailable = _hasNetworkConnection,
				ServerAvailable = server,
				TeamServiceAvailable = teamSevice
			});
		}
	}
}
