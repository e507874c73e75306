/*
 * Plays a configured clip at a set volume through the shared UI SoundPlayer whenever InAppManager
 * reports a purchase, whatever the id. It subscribes in Start and unsubscribes on game restart.
 */
using UnityEngine;
using Zalvevex.Common;

namespace Zalvevex.GUI
{
    public class InAppPurchaseSound : MonoBehaviour, IGameRestart
    {
        #region Variables

        public AudioClip clip;

        public float volume = 1f;

        #endregion

        #region Lifecycle

        private void Start()
        {
            InAppManager.OnPurchase.Add(HandlePurchase);
        }

        public void OnGameRestart()
        {
            InAppManager.OnPurchase.Remove(HandlePurchase);
        }
        #endregion

        #region Event Handlers

        private void HandlePurchase(string inAppId)
        {
            // Player stays null until a UISound has run Init, so early purchases play nothing
            // instead of throwing.
            if (UISound.Player != null)
            {
                UISound.Player.PlayClip(clip, volume);
            }
        }
        #endregion
    }
}
