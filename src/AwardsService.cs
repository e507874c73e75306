/*
 * Entry point for the double-coins award used by the button and the UI systems. It raises the meta
 * request flag and answers whether the offer can be shown.
 */
using Zalvevex.Common;

namespace Zalvevex
{
    public class AwardsService
    {
        private readonly Contexts _contexts;
        private readonly GameConfig _config;
        private readonly AdFlowController _adFlowController;
        
        public AwardsService(Contexts contexts, GameConfig config, AdFlowController adFlowController)
        {
            _contexts = contexts;
            _config = config;
            _adFlowController = adFlowController;
        }
        
        public void RequestDoubleCoinsAd()
        {
            _contexts.meta.flagDoubleCoinsAdRequest = true;
        }

        /// <summary>
        /// The offer needs more tricks than the configured threshold (equal is not enough), no
        /// request already pending, a ready rewarded ad, and no purchased ad removal.
        /// </summary>
        public bool IsDoubleCoinsAdAvailable =>
            (int) RoundManager.TrickStatesDone > _config.adConfig.trickTreshold
            && !_contexts.meta.flagDoubleCoinsAdRequest && _adFlowController.IsRewardedAdReady(string.Empty)
            && !AdsDisabled;

        public bool AdsDisabled => Manager<RemoveAdsManager>.Instance.MicropaymentPurchased;
    }
}
