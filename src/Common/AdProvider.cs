using System;
using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// Base of an ad network binding: readiness, showing ads, and the event raised when a
    /// rewarded video has loaded.
    /// </summary>
    public abstract class AdProvider : MonoBehaviour
    {
        public enum AdType
        {
            Interstitial,
            Rewarded
        }

        public enum AdStatus
        {
            Watched,
            Skipped,
            Failed
        }

        /// <summary>
        /// Set by the ad flow controller, whose event is then raised by the provider.
        /// </summary>
        public BetterEvent OnRewardedVideoLoaded { protected get; set; }

        public abstract bool IsRewardedReady();

        public abstract bool IsInterstitialReady();

        /// <summary>
        /// callback gets true when the video was watched to the end.
        /// </summary>
        public abstract void ProvideRewarded(string placement, Action<bool> callback = null);

        public abstract void ProvideInterstitial(string placement);
    }
}
