// Stand-in for UnityEngine.Audio.AudioMixer (the Unity engine is not available here): keeps its exposed parameters, their starting values from its asset.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        // The exposed parameters with their starting values (the mixer asset's data).
        [SerializeField]
        private Dictionary<string, float> exposedParameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            exposedParameters[name] = value;
            return true;
        }

        // False for a parameter never set, as for one the mixer does not expose.
        public bool GetFloat(string name, out float value)
        {
            return exposedParameters.TryGetValue(name, out value);
        }
    }

}
