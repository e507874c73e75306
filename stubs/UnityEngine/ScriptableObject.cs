// Stand-in for UnityEngine.ScriptableObject (the Unity engine is not available here): data assets made by CreateInstance or loaded by Resources.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Engine.NewInstance(type);
            so._name = "";
            return so;
        }
    }
}
