/*
 * Plays a hit sound each time FocusManager raises FrenzyLevelIncreased. The handler is added in
 * Start, then removed on game restart and removed again on destroy.
 */
using UnityEngine;
using Zalvevex.Common;

namespace Zalvevex
{
    public class FrenzySound : MonoBehaviour, IGameRestart
    {
        #region Variables
        SoundPlayer _soundPlayer;
        #endregion

        #region Lifecycle

        // Use this for initialization
        void Start()
        {
            // The player must be cached before subscribing, because PlayHit uses it.
            _soundPlayer = GetComponent<SoundPlayer>();
            FocusManager.FrenzyLevelIncreased.Add(PlayHit);
        }

        public void OnGameRestart()
        {
             FocusManager.FrenzyLevelIncreased.Remove(PlayHit);
        }

        void OnDestroy()
        {
            FocusManager.FrenzyLevelIncreased.Remove(PlayHit);
        }

        #endregion

        #region Event Handlers
        protected void PlayHit()
        {
            _soundPlayer.Play();
        }
        #endregion
    }
}
