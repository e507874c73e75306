/*
 * Mutes or unmutes sound effects by setting the mixer's sfxVolume to 0 dB or -80 dB. The choice is
 * stored under a persistent key that defaults to on.
 */
using Zalvevex.Common;
using UnityEngine;
using UnityEngine.Audio;

namespace Zalvevex
{
    public class SFX : BaseInitializable
    {
        [SerializeField]
        protected AudioMixer _audioMixer;
        private const string saveKey = "tbs.sfx.enabled";
        private static SFX _instance;

        public override void Init()
        {
            _instance = this;
            // Assigning the property to itself reapplies the saved setting to the mixer once
            // _instance is set.
            IsEnabled = IsEnabled;
        }

        public static bool IsEnabled
        {
            get
            {
                return PersistentStorage.GetBool(saveKey, true);
            }
            set
            {
                // Before Init, the setter does nothing, and the value is not saved either.
                if (_instance != null)
                {
                    _instance._audioMixer.SetFloat("sfxVolume", value ? 0f : -80f);
                    PersistentStorage.SetBool(saveKey, value);
                }
            }
        }

        /// <summary>
        /// Changes the mixer only and never saves, so IsEnabled keeps returning the stored choice.
        /// </summary>
        public static void SetTemporaryEnabled(bool value)
        {
            if (_instance != null && _instance._audioMixer != null)
            {
                _instance._audioMixer.SetFloat("sfxVolume", value ? 0f : -80f);
            }
        }
    }
}
