/*
 * Plays the win or loss clip through the shared UI SoundPlayer after a configured delay.
 */
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
    public class MatchSounds : MonoBehaviour
    {
        [SerializeField]
        protected AudioClip _winClip;
        [SerializeField]
        protected AudioClip _lostClip;
        [SerializeField]
        protected float _delay;

        public void Play(bool isWin)
        {
            Timer.InvokeDelayed(_delay, () =>
            {
                // UISound.Player is read when the timer fires, not when Play is called.
                UISound.Player.PlayClip(isWin ? _winClip : _lostClip);
            });
        }
    }
}
