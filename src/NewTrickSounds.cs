/*
 * Drives sounds for the new-trick screen through the shared UI SoundPlayer. PrePlay starts an idle
 * loop at idleVolume, TurnSound stops that loop and plays the turn clip, and MoveOutSound plays
 * the move clip.
 */
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
    public class NewTrickSounds : MonoBehaviour
    {
        #region Variables

        public AudioClip turnClip;
        public AudioClip moveClip;
        public AudioClip idleClip;
        public float idleVolume;
        #endregion

        public void PrePlay()
        {
            UISound.Player.PlayLoop(idleClip, idleVolume);
        }

        public void TurnSound()
        {
            // Stop ends the idle loop started by PrePlay before the turn clip plays.
            UISound.Player.Stop();
            UISound.Player.PlayClip(turnClip);
        }

        public void MoveOutSound()
        {
            UISound.Player.PlayClip(moveClip);
        }
    }
}
