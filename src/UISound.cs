/*
 * Exposes this object's SoundPlayer statically for UI sounds once Init has run. Player returns
 * null before that, so callers can check for it.
 */
using Zalvevex.Common;
using UnityEngine;

namespace Zalvevex
{
    public class UISound : BaseInitializable
    {
        private SoundPlayer _player;
        private static UISound _instance;

        public override void Init()
        {
            _player = GetComponent<SoundPlayer>();
            _instance = this;
        }

        public static SoundPlayer Player
        {
            get
            {
                if (_instance == null)
                    return null;
                return _instance._player;
            }
        }
    }
}
