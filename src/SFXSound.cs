/*
 * Exposes this object's SoundPlayer statically and plays a random stall clip on request. Both need
 * Init to have run first.
 */
using System;
using Zalvevex.Common;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Zalvevex
{
    public class SFXSound : BaseInitializable
    {
        [SerializeField]
        protected AudioClip[] _stallSounds;

        private SoundPlayer _player;
        private static SFXSound _instance;


        public override void Init()
        {
            _player = GetComponent<SoundPlayer>();
            _instance = this;
        }

        public static SoundPlayer Player
        {
            get
            {
                return _instance._player;
            }
        }

        public static void PlayStall()
        {
            // The integer Random.Range excludes its upper bound, so 3 clips give an index of 0, 1
            // or 2. The array must not be empty.
            var clip = _instance._stallSounds[Random.Range(0, _instance._stallSounds.Length)];
            Player.PlayClip(clip);
        }
    }
}
