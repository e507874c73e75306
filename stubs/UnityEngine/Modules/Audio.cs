// Stand-in for UnityEngine AudioClip/AudioSource/AudioListener (the Unity engine is not available here): no sound is made; a source plays for its clip's length and keeps its one-shots.
using System.Collections.Generic;
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        private bool _playing;
        private float _startTime;
        private float _volume = 1f;

        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }

        public float volume
        {
            get { return _volume; }
            set { _volume = Mathf.Clamp01(value); }
        }

        // Playing since Play until Stop, or until the clip has run out when not looping.
        public bool isPlaying
        {
            get
            {
                if (!_playing) return false;
                if (loop) return true;
                var len = clip != null ? clip.length / Mathf.Max(Mathf.Abs(pitch), 0.0001f) : 0f;
                return Time.unscaledTime - _startTime < len;
            }
        }

        public void Play()
        {
            _playing = true;
            _startTime = Time.unscaledTime;
        }

        public void Stop()
        {
            _playing = false;
        }

        // The clips played over the current one, with their volume scale, in order.
        public readonly List<KeyValuePair<AudioClip, float>> OneShots = new List<KeyValuePair<AudioClip, float>>();

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            OneShots.Add(new KeyValuePair<AudioClip, float>(clip, volumeScale));
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
