using System;
using System.Collections;
using UnityEngine;
using Zenject;

namespace Zalvevex.Common
{
    /// <summary>
    /// Appodeal binding. The ad network behind it is a plain stand-in: an ad is loaded at once
    /// after start or after the previous one closed, and a shown ad closes as watched on the next
    /// frame. Ad start, end and ready are reported through AdService; start and end reach analytics.
    /// </summary>
    public class AppodealProvider : AdProvider
    {
        private const string Network = "appodeal";

        [Inject] private AdService _adService;

        private bool _rewardedReady;
        private bool _interstitialReady;
        private int _shownAds;

        private void Start()
        {
            LoadAd(AdType.Rewarded);
            LoadAd(AdType.Interstitial);
        }

        public override bool IsRewardedReady()
        {
            return _rewardedReady;
        }

        public override bool IsInterstitialReady()
        {
            return _interstitialReady;
        }

        public override void ProvideRewarded(string placement, Action<bool> callback = null)
        {
            // Nothing to show: the request fails at once.
            if (!_rewardedReady)
            {
                callback?.Invoke(false);
                return;
            }

            _rewardedReady = false;
            StartCoroutine(ShowAd(AdType.Rewarded, placement, callback));
        }

        public override void ProvideInterstitial(string placement)
        {
            if (!_interstitialReady)
            {
                return;
            }

            _interstitialReady = false;
            StartCoroutine(ShowAd(AdType.Interstitial, placement, null));
        }

        private IEnumerator ShowAd(AdType type, string placement, Action<bool> callback)
        {
            _adService.CreateAdStart(type);
            Manager<NewUnityAnalyticsManager>.Instance.AdStart(type == AdType.Rewarded, Network);
            yield return null;

            _shownAds++;
            _adService.CreateAdEnd(Network + "-" + _shownAds, type, AdStatus.Watched, placement);
            Manager<NewUnityAnalyticsManager>.Instance.AdComplete(type == AdType.Rewarded, Network);
            callback?.Invoke(true);
            LoadAd(type);
        }

        private void LoadAd(AdType type)
        {
            if (type == AdType.Rewarded)
            {
                _rewardedReady = true;
                if (OnRewardedVideoLoaded != null)
                {
                    OnRewardedVideoLoaded.Invoke();
                }
            }
            else
            {
                _interstitialReady = true;
            }

            _adService.CreateAdReady(type);
        }
    }
}
