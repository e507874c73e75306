/*
 * Copies Unity remote settings values into the shared GameConfig at start and again each time the
 * remote settings update, covering ad, revive, analytics and rate-us fields. Each key falls back
 * to the field's current value, so a missing key leaves the config as it was. After each copy, it
 * recomputes version info in the shared meta context by comparing the app version with a remote
 * last supported version.
 */
using Entitas;
using UnityEngine;

namespace Zalvevex
{
    public class RemoteSettingsSystem : IInitializeSystem
    {
        private GameConfig _config;

        public RemoteSettingsSystem(Contexts contexts, GameConfig config)
        {
            _config = config;
        }

        public void Initialize()
        {
            // Subscribing and then copying once means the config holds remote values at start and
            // again after every update.
            RemoteSettings.Updated += HandleRemoteSettingsUpdated;
            TransportValues();
        }

        private void HandleRemoteSettingsUpdated()
        {
            TransportValues();
        }

        private void TransportValues()
        {
	        // Fields are written in place through ref, so every holder of this same GameConfig
	        // object sees the new values.
	        SetInt(ref _config.adConfig.interstitialStage2InterstitialsCount,      "interstitialStage2InterstitialsCount");
	        SetInt(ref _config.adConfig.interstitialStage3InterstitialsCount,      "interstitialStage3InterstitialsCount");
	        SetInt(ref _config.adConfig.interstitialStage2GamesCount,              "interstitialStage2GamesCount");
	        SetInt(ref _config.adConfig.interstitialStage3GamesCount,              "interstitialStage3GamesCount");
	        SetInt(ref _config.adConfig.minGamesBetweenIntestitials,               "minGamesBetweenIntestitials");
	        SetFloat(ref _config.adConfig.minSecondsBetweenInterstitials,          "minSecondsBetweenInterstitials");
	        SetInt(ref _config.adConfig.trickTreshold,                             "adTrickTreshold");
	        SetInt(ref _config.reviveConfig.trickTreshold,                         "reviveTrickTreshold");
	        SetFloat(ref _config.reviveConfig.modalDisplayDuration,                "reviveModalDisplayDuration");
	        SetBool(ref _config.analyticsConfig.roundEndEnabled,                   "analytics.roundEndEnabled");
	        SetInt(ref _config.rateUsConfig.minPlayerLevelForRateUs,               "rateUs.minPlayerLevelForRateUs");
	        SetInt(ref _config.rateUsConfig.minSuccessesForRateUs,                 "rateUs.minSuccessesForRateUs");
	        SetInt(ref _config.rateUsConfig.minTricksInRoundForRateUsSuccess,      "rateUs.minTricksInRoundForRateUsSuccess");
	        SetInt(ref _config.rateUsConfig.timeDelayInSecondsBetweenRateUsPopups, "rateUs.timeDelayInSecondsBetweenRateUsPopups");
	        SetBool(ref _config.rateUsConfig.requireBeatingHighScoreForRateUs,     "rateUs.requireBeatingHighScoreForRateUs");
	        UpdateVersionInfo();
        }

        private void SetInt(ref int value, string key)
        {
            value = RemoteSettings.GetInt(key, value);
        }

        private void SetFloat(ref float value, string key)
        {
            value = RemoteSettings.GetFloat(key, value);
        }

        private void SetBool(ref bool value, string key)
        {
            value = RemoteSettings.GetBool(key, value);
        }

        private void SetString(ref string value, string key) {
            value = RemoteSettings.GetString(key, value);
        }

        private void UpdateVersionInfo() {
            // Starts from the current version as fallback, so when the key is absent the current
            // version counts as supported.
            string lastSupportedVersion = Application.version;
            SetString(ref lastSupportedVersion, "checkVersion.lastSupportedVersion.android");
            // Both version strings and the comparison result go into the unique meta VersionInfo
            // component through Contexts.sharedInstance.
            Contexts.sharedInstance.meta.ReplaceVersionInfo(Application.version, lastSupportedVersion, IsCurrentVersionSupported(Application.version, lastSupportedVersion));

        }

        /// <summary>
        /// Compares the dot-separated numeric parts from left to right, and the first differing
        /// part decides. Examples: "1.4.2" against "1.3.9" returns true at the second part; "1.2.3"
        /// against "1.2.3" runs through every part and returns true; "1.2.3" against "1.3" returns
        /// false because the part counts differ.
        /// </summary>
        private bool IsCurrentVersionSupported(string currentVersion, string lastSupportedVersion) {
             var currentVersionSplitted = currentVersion.Split('.');
             var lastSupportedVersionSplitted = lastSupportedVersion.Split('.');

             int left, right;
             for (var i = 0; i < currentVersionSplitted.Length; i++) {
                 if (currentVersionSplitted.Length !=
                     lastSupportedVersionSplitted.Length) {//if number of decimals is not the same we have a full version update
                     return false;
                 }
                 // Any part that is not a plain integer, such as "2b", makes the version count as
                 // unsupported.
                 if (!int.TryParse(currentVersionSplitted[i], out left)) {
                     return false;
                 }
                 if (!int.TryParse(lastSupportedVersionSplitted[i], out right)) {
                     return false;
                 }
                 if (left < right) {
                     return false;
                 }
                 if (left > right) {
                     return true;
                 }
             }
	        // Reached only when every part is equal, so exactly the last supported version counts
	        // as supported.
	        return true;
        }
    }
}
