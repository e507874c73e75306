// Stand-in for UnityEngine.Audio.AudioMixer (the Unity engine is not available here): keeps the exposed parameters it is given.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            _values[name] = value;
            return true;
        }

        // False for a parameter never set, as for one the mixer does not expose.
        public bool GetFloat(string name, out float value)
        {
            return _values.TryGetValue(name, out value);
        }
    }

}
