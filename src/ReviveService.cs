/*
 * Entry point for revive actions: confirming with an ad or with gems only raises meta request
 * flags, rejecting sets the revive state, and each listener is registered as its own meta entity.
 * The gem price grows geometrically with the number of gem revives already bought.
 */
using UnityEngine;
using Entitas;

namespace Zalvevex {
	public class ReviveService {
		
		private readonly Contexts _contexts;
		private readonly ReviveConfig _config;
		private readonly AdFlowController _adFlowController;
		
		public ReviveService(Contexts contexts, GameConfig config, AdFlowController adFlowController) {
			_contexts = contexts;
			_config = config.reviveConfig;
			_adFlowController = adFlowController;
		}

		public void AddReviveListener(IReviveListener listener) {
			_contexts.meta.CreateEntity().AddReviveListener(listener);
		}

		public void RemoveReviveListener(IReviveListener listener) {
			var reviveListeners = _contexts.meta.GetGroup(MetaMatcher.ReviveListener);
			// Loops over a snapshot array, so destroying entities inside the loop does not disturb
			// the group; every entity holding this listener is removed, duplicates included.
			var entities = reviveListeners.GetEntities();
			foreach (var entity in entities) {
				if (entity.hasReviveListener && entity.reviveListener.listener == listener) {
					entity.Destroy();
				}
			}
		}

		public void ConfirmReviveWithAd() {
			_contexts.meta.flagReviveAdRequest = true;
		}

        public void ConfirmReviveWithGems() {
            _contexts.meta.flagReviveHCPurchaseRequest = true;
        }

		public void RejectRevive() {
			_contexts.meta.ReplaceReviveState(ReviveState.Rejected);
		}

		public Price RevivePrice {
			get {
				// Read without a has-check, so the unique ReviveHCPurchaseCount component must
				// exist.
				var revivePurchaseCount = _contexts.meta.reviveHCPurchaseCount.value;
				var gemPrice = GetPriceForRevive(revivePurchaseCount);

				return new Price {
					gems = gemPrice,
				};
			}
		}
		
		public int GetPriceForRevive(int hcPurchasesCount) {
			// Example: a gemPrice of 10, a multiplier of 2 and 3 earlier purchases give 10 * 2^3 =
			// 80; with 0 purchases, the base price applies.
			return _config.gemPrice * (int)Mathf.Pow(_config.priceMultiplier, hcPurchasesCount);
		}

		/// <summary>
		/// An ad counts as unavailable while an ad revive request is already pending.
		/// </summary>
		public bool IsReviveAdAvailable => !_contexts.meta.flagReviveAdRequest && _adFlowController.IsRewardedAdReady("Revive");

		public bool IsReviveAdPending => _contexts.meta.flagReviveAdRequest;
	}
}
