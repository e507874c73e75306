/*
 * Polls connectivity by pinging an address every few seconds in a coroutine started shortly after
 * initialization. Changes are published through a static event and by replacing the internet flag
 * in the Entitas meta network status, keeping that status's other fields. A manual mode sets the
 * state directly instead.
 */
using Entitas;
using System.Collections;
using Zalvevex.AR;
using Zalvevex.Common;
using Zalvevex.Network;
using UnityEngine;
using Zenject;

namespace Zalvevex {
  public class NetworkManager : Manager<NetworkManager> {
    private const float timeout = 5;
    private const float checkOffset = 5f;

    public bool useManual = false;
    public bool manualState = false;
    public int retryCount = 1;

    [Inject]
    private Contexts _contexts;
    [Inject]
    private GameConfig _config;
    private int _retriesConsumed = 0;

    public static BetterEvent<bool> OnConnectionStatusChanged = new BetterEvent<bool>(10);
    protected bool _hasNetworkConnection;

    public bool HasNetworkConnection {
      get { return _hasNetworkConnection; }
      private set {
        // Only real changes notify listeners; repeated results are silent.
        if(value != _hasNetworkConnection) {
          _hasNetworkConnection = value;
          InvokeCallbacks(value);
        }
      }
    }

    private void InvokeCallbacks(bool value) {
      OnConnectionStatusChanged.Invoke(value);
      var current = _contexts.meta.currentNetworkStatus.status;
      _contexts.meta.ReplaceCurrentNetworkStatus(new NetworkStatus {
        InternetConnectionAvailable = value,
        ServerAvailable = current.ServerAvailable,
        TeamServiceAvailable = current.TeamServiceAvailable
      });
    }

    public IEnumerator CheckConnectionRoutine(string ip = null) {
      while(true) {
        float startTime = Time.realtimeSinceStartup;
        // A fresh ping is made each cycle; a null or empty address falls back to a fixed one.
        Ping ping = new Ping(string.IsNullOrEmpty(ip) ? "8.8.8.8" : ip);

        if(useManual) {
          // Manual mode writes the field directly, so no event or status update fires.
          _hasNetworkConnection = manualState;
          yield return new WaitForEndOfFrame();
          yield return new WaitForSeconds(timeout);
        } else {
          while(true) {
            // A finished ping with a non-negative time counts as connected and clears the retry
            // count.
            if(ping.isDone && ping.time >= 0) {
              HasNetworkConnection = true;
              _retriesConsumed = 0;
              break;
            } else if(Time.realtimeSinceStartup - startTime > timeout) {
              // Consecutive timeouts are tolerated retryCount times before reporting offline: with
              // retryCount 1, the second 5-second timeout in a row sets false.
              if(_retriesConsumed >= retryCount) {
                HasNetworkConnection = false;
                _retriesConsumed = 0;
              } else {
                _retriesConsumed++;
              }
              break;
            }
            yield return new WaitForEndOfFrame();
          }
        }
        // Each cycle waits checkOffset seconds after it finishes.
        yield return new WaitForSeconds(checkOffset);
      }
    }

    public void CheckConnection() {
      StartCoroutine(CheckConnectionRoutine(_config.networkConfig.pingAddress));
    }

    protected override void Initialize() {
      _hasNetworkConnection = false;
      // Polling starts after 0.1 seconds, and the status stays false until the first successful
      // ping.
      Invoke("CheckConnection", 0.1f);
    }
  }
}
