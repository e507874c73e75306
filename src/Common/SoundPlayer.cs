using System.Collections.Generic;
using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// Plays clips through the AudioSource on this object. Play uses the source's own clip,
    /// PlayAlternative the alternative one; Volume scales every sound played here.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class SoundPlayer : MonoBehaviour
    {
        [SerializeField]
        protected AudioClip _alternativeClip;

        AudioSource _audio;
        float _volume = 1f;

        public AudioSource Audio
        {
            get
            {
                // Found on first use, as other scripts may reach it in their own Awake.
                if (_audio == null)
                {
                    _audio = GetComponent<AudioSource>();
                    if (_audio == null)
                        _audio = gameObject.AddComponent<AudioSource>();
                }
                return _audio;
            }
        }

        public float Volume
        {
            get { return _volume; }
            set { _volume = value; }
        }

        public void Play()
        {
            Audio.loop = false;
            Audio.volume = _volume;
            Audio.Play();
        }

        public void PlayAlternative()
        {
            if (_alternativeClip != null)
                Audio.PlayOneShot(_alternativeClip, _volume);
        }

        /// <summary>
        /// oneShot plays over whatever sounds already; otherwise the clip replaces the source's
        /// current clip.
        /// </summary>
        public void PlayClip(AudioClip clip, float volume = 1f, float pitch = 1f, bool oneShot = false)
        {
            if (clip == null)
                return;
            Audio.pitch = pitch;
            if (oneShot)
            {
                Audio.PlayOneShot(clip, volume * _volume);
                return;
            }
            Audio.loop = false;
            Audio.clip = clip;
            Audio.volume = volume * _volume;
            Audio.Play();
        }

        public void PlayClip(AudioClip clip, float volume, bool oneShot)
        {
            PlayClip(clip, volume, 1f, oneShot);
        }

        public void PlayLoop(AudioClip clip, float volume)
        {
            if (clip == null)
                return;
            Audio.pitch = 1f;
            Audio.loop = true;
            Audio.clip = clip;
            Audio.volume = volume * _volume;
            Audio.Play();
        }

        public void PlayRandomClip(List<AudioClip> clips)
        {
            if (clips == null || clips.Count == 0)
                return;
            Audio.pitch = 1f;
            Audio.PlayOneShot(clips[Random.Range(0, clips.Count)], _volume);
        }

        public void Stop()
        {
            Audio.Stop();
        }
    }
}
