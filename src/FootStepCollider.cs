/*
 * Plays footstep sounds from trigger contacts: entering a trigger plays the main sound and leaving
 * it plays the alternative. Audio is muted from Awake until Init unmutes it.
 */
using UnityEngine;
using Zalvevex.Common;

namespace Zalvevex
{
    [RequireComponent(typeof(SoundPlayer))]
    public class FootStepCollider : Common.BaseInitializable
    {
        private SoundPlayer _soundPlayer;

        public override void Init()
        {
            _soundPlayer.Audio.mute = false;
        }

        protected override void Awake()
        {
            base.Awake();
            _soundPlayer = GetComponent<SoundPlayer>();
            // Triggers that fire before Init still call Play, but nothing is heard.
            _soundPlayer.Audio.mute = true;
        }

        private void OnTriggerEnter(Collider other)
        {
            _soundPlayer.Play();
        }

        private void OnTriggerExit(Collider other)
        {
            _soundPlayer.PlayAlternative();
        }
    }
}
