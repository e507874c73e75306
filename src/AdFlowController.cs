/*
 * Decides when interstitial ads may be shown and which placement they use, from counters it keeps
 * between calls. Finished rounds raise the games count, and each triggered interstitial resets
 * that count and restarts the timer. Each rewarded request resets the escalation count that moves
 * placements from stage 1 to stage 3. ShouldDisplayInterstitial combines every gate: no ad-removal
 * purchase, a ready interstitial, a proper round, no recent rewarded ad, enough games and enough
 * elapsed seconds. Limits are read from GameConfig.Instance.adConfig on each call.
 */
using Zalvevex.Common;
using UnityEngine;
using Zenject;

namespace Zalvevex {
    public class AdFlowController {
        AdProvider _adProvider;
        /// <summary>
        /// Counts interstitial triggers since the last RequestRewardedAd call;
        /// CalculateInterstitialPlacement turns it into a stage.
        /// </summary>
        int _interstitialsWithoutRewardedAd;
        int _gamesSinceLastInterstitial;
        /// <summary>
        /// Starts at 0, so the first interstitial also waits until Time.time exceeds
        /// minSecondsBetweenInterstitials, for example past 30 seconds when that value is 30.
        /// </summary>
        float _lastInterstitialTime;
        bool _recentlyWatchedRewardedAd = false;
        OnboardingService _onboardingService;

        public BetterEvent OnRewardedVideoLoaded = new BetterEvent(10);

        [Inject]
        protected void Init(AdProvider adProvider, OnboardingService onboardingService) {
            _adProvider = adProvider;
            // The provider is given this controller's event object, so both hold the same
            // BetterEvent instance.
            _adProvider.OnRewardedVideoLoaded = OnRewardedVideoLoaded;
            _onboardingService = onboardingService;
        }

        public void NotifyRoundFinished() {
            if (IsProperRound()) {
                _gamesSinceLastInterstitial++;
            }
        }

        public void NotifyAdEnd() {
            _lastInterstitialTime = Time.time;
        }

        public void TriggerInterstitial() {
            if (!ShouldDisplayInterstitial()) {
                return;
            }
            var placement = CalculateInterstitialPlacement();
            // At stage 3 a ready rewarded ad replaces the interstitial; it goes straight to the
            // provider, so it neither resets _interstitialsWithoutRewardedAd nor sets the
            // recently-watched flag.
            if (placement == "InterstitialStage3" && _adProvider.IsRewardedReady()) {
                _adProvider.ProvideRewarded(placement);
            }
            else if (_adProvider.IsInterstitialReady()) {
                _adProvider.ProvideInterstitial(placement);
            }
            // Counts toward stage escalation whichever ad type was provided above.
            _interstitialsWithoutRewardedAd++;
            _gamesSinceLastInterstitial = 0;
            _lastInterstitialTime = Time.time;
        }

        public bool ShouldDisplayInterstitial() => 
            !Manager<RemoveAdsManager>.Instance.MicropaymentPurchased &&
            _adProvider.IsInterstitialReady() &&
            IsProperRound() &&
            !DidRecentlyWatchRewardedAd() &&
            _gamesSinceLastInterstitial >= GameConfig.Instance.adConfig.minGamesBetweenIntestitials &&
            _lastInterstitialTime < Time.time - GameConfig.Instance.adConfig.minSecondsBetweenInterstitials;

        /// <summary>
        /// With a stage-2 count of 3 and a stage-3 count of 6, counts 0 to 2 give stage 1, counts 3
        /// to 5 give stage 2, and 6 or more give stage 3.
        /// </summary>
        private string CalculateInterstitialPlacement() {
            if (_interstitialsWithoutRewardedAd < GameConfig.Instance.adConfig.interstitialStage2InterstitialsCount) {
                return "InterstitialStage1";
            }
            if (_interstitialsWithoutRewardedAd < GameConfig.Instance.adConfig.interstitialStage3InterstitialsCount) {
                return "InterstitialStage2";
            }
            return "InterstitialStage3";
        }

        /// <summary>
        /// The placement argument is not used; readiness comes from the provider alone.
        /// </summary>
        public bool IsRewardedAdReady(string placement = "") => _adProvider.IsRewardedReady();

        public void RequestRewardedAd(string placement, System.Action<bool> callback = null)
        {
            _adProvider.ProvideRewarded(placement, callback);
            // Blocks interstitials until ResetRecentlyWatchedRewardedAdSystem clears the flag when
            // a round starts running, and restarts placement escalation at stage 1.
            _recentlyWatchedRewardedAd = true;
            _interstitialsWithoutRewardedAd = 0;
        }

        public bool DidRecentlyWatchRewardedAd() => _recentlyWatchedRewardedAd;

        public void ResetRecentlyWatchRewardedAd()=> _recentlyWatchedRewardedAd = false;

        /// <summary>
        /// Both the trick threshold and the onboarding step must be met; until then interstitials
        /// are blocked and finished rounds are not counted.
        /// </summary>
        bool IsProperRound() => RoundManager.TrickStatesDone >= GameConfig.Instance.adConfig.trickTreshold && _onboardingService.IsRunningOrCompleted(OnboardingState.CollectExp);
    }


    [System.Obsolete("Consider using injection instead")]
    public class AdFlowControllerLocator {

        /// <summary>
        /// Static, so the most recently constructed locator sets Instance for every caller;
        /// AdInstaller builds one eagerly.
        /// </summary>
        static AdFlowController _adFlowController;

        public AdFlowControllerLocator(AdFlowController adFlowController) {
            _adFlowController = adFlowController;
        }

        public static AdFlowController Instance {
            get => _adFlowController;
        }
    }
}
