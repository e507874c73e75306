/*
 * Records the remove-ads purchase. On Start it subscribes to in-app purchase notifications and
 * registers its console command. When the matching store code arrives, it persists a flag and
 * raises an event. The stored flag survives restarts, and OnGameRestart only unsubscribes the
 * handler.
 */
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using Zenject;

namespace Zalvevex.Common {
  public class RemoveAdsManager : Manager<RemoveAdsManager>, IGameRestart {
    private const string REMOVE_ADS_MICROPAYMENT_MANAGER = "tbs.micropayments.removeads";
    private const string REMOVE_ADS_STORE_CODE = "com.zalvevexinteractive.kickerinhoworld.disableads";

    public event System.Action RemoveAdsMicropaymentPurchased = () => { };

    public bool MicropaymentPurchased {
      get {
        return PersistentStorage.GetBool(REMOVE_ADS_MICROPAYMENT_MANAGER, false);
      }

      private set {
        PersistentStorage.SetBool(REMOVE_ADS_MICROPAYMENT_MANAGER, value);
      }
    }

    private void Start() {
      InAppManager.OnPurchase.Add(HandlePurchase);
      CommandHandlers.RegisterCommandHandlers(typeof(RemoveAdsManager));
    }

    public void OnGameRestart() {
      InAppManager.OnPurchase.Remove(HandlePurchase);
    }

    private void HandlePurchase(string inAppId) {
      // Any other product id is ignored; the flag is written before the event fires, so listeners
      // that read MicropaymentPurchased already see true.
      if(inAppId.Equals(REMOVE_ADS_STORE_CODE)) {
        MicropaymentPurchased = true;
        RemoveAdsMicropaymentPurchased();
      }
    }

    [CommandHandler]
    public static void BuyDisableAds() {
      Instance.HandlePurchase(REMOVE_ADS_STORE_CODE);
    }
  }
}
