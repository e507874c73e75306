/*
 * Shows a localized rate-us modal with Ok and NO buttons and reports completion through the
 * window's OnClosed. Both buttons set the "tbs.ratedUs" flag, so either answer records the prompt
 * as handled. Ok also passes the app's bundle identifier to OpenURL.RateUs.
 */
using Zalvevex.Common.GUI;
using UnityEngine;

namespace Zalvevex.Common
{
    [System.Serializable]
    public class RateUsAlert : Alert
    {
        protected const string saveKey = "tbs.ratedUs";

        public override void Show(System.Action completed)
        {
            ModalWindowParams args = new ModalWindowParams
            {
                Content = LocalizationManager.GetLocalizedText("Rate_Content"),
                Header = LocalizationManager.GetLocalizedText("Rate_Header"),
                Position = ModalWindowPosition.Middle,
                CloseEnable = true
            };
            // The completed callback runs when the window closes, not when a button is pressed.
            args.OnClosed = completed;
            ModalManager.PushWindow().Show( args,
                new ButtonSetUp(
                    LocalizationManager.GetLocalizedText("Ok"),
                    () =>
                    {
                        var url = string.Empty;
                        url = Application.identifier;
                        OpenURL.RateUs(url);
                        PersistentStorage.SetBool(saveKey, true);
                    },
                    null
                ),
                new ButtonSetUp(
                    LocalizationManager.GetLocalizedText("NO"),
                    () =>
                    {
                        PersistentStorage.SetBool(saveKey, true);
                    }
                )
            );
        }

    }
}
