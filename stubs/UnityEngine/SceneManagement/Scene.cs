// Stand-in for UnityEngine.SceneManagement.Scene (the Unity engine is not available here): a handle to a loaded (or once loaded) scene.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly int _handle;

        internal Scene(SceneData data) { _handle = data?.handle ?? 0; }

        SceneData Data => Engine.SceneByHandle(_handle);

        public int handle => _handle;
        public string name => Data?.name;
        /// <summary>
        /// The path is always built from the scene name under Assets/Scenes; Unity gives the actual
        /// path of the scene asset in the project.
        /// </summary>
        public string path => Data == null ? null : "Assets/Scenes/" + Data.name + ".unity";
        public int buildIndex => Data?.buildIndex ?? -1;
        public bool isLoaded => Data?.isLoaded ?? false;
        public int rootCount => Data?.roots.Count ?? 0;
        public bool IsValid() => Data != null;

        public GameObject[] GetRootGameObjects() => Data?.roots.ToArray() ?? new GameObject[0];
        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            if (Data != null) rootGameObjects.AddRange(Data.roots);
        }

        public static bool operator ==(Scene a, Scene b) => a._handle == b._handle;
        public static bool operator !=(Scene a, Scene b) => a._handle != b._handle;
        public override bool Equals(object other) => other is Scene s && s._handle == _handle;
        public override int GetHashCode() => _handle;
    }

    public enum LoadSceneMode { Single = 0, Additive = 1 }
}
