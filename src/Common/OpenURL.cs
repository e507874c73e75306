using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// Opens links through the platform: a web page, or the game's page in the app store.
    /// </summary>
    public static class OpenURL
    {
        public static void Open(string url)
        {
            if (!string.IsNullOrEmpty(url))
                Application.OpenURL(url);
        }

        /// <summary>
        /// Opens the store page of the app with this id, where the player can rate it.
        /// </summary>
        public static void RateUs(string appId)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                Open("itms-apps://itunes.apple.com/app/" + appId + "?action=write-review");
            else
                Open("market://details?id=" + appId);
        }
    }
}
