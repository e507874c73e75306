// Stand-in for UnityEngine.SceneManagement.SceneManager (the Unity engine is not available here): loads the scenes registered with Engine.RegisterScene.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        internal static void RaiseSceneLoaded(Scene s, LoadSceneMode mode) => sceneLoaded?.Invoke(s, mode);
        internal static void RaiseSceneUnloaded(Scene s) => sceneUnloaded?.Invoke(s);
        internal static void RaiseActiveSceneChanged(Scene from, Scene to) => activeSceneChanged?.Invoke(from, to);
        internal static void ClearEvents() { sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null; }

        public static int sceneCount => Engine.LoadedScenes.Count;
        public static int sceneCountInBuildSettings => Engine.SceneNames.Count;

        public static Scene GetActiveScene() => new Scene(Engine.ActiveScene());
        public static bool SetActiveScene(Scene scene)
        {
            var data = Engine.SceneByHandle(scene.handle);
            if (data == null || !data.isLoaded || !Engine.IsLoadedScene(data)) return false;
            Engine.SetActive(data);
            return true;
        }
        public static Scene GetSceneAt(int index) => new Scene(Engine.LoadedScenes[index]);
        public static Scene GetSceneByName(string name)
        {
            foreach (var s in Engine.LoadedScenes)
                if (s.name == name) return new Scene(s);
            return default(Scene);
        }
        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            foreach (var s in Engine.LoadedScenes)
                if (s.buildIndex == buildIndex) return new Scene(s);
            return default(Scene);
        }

        // Loads happen at the start of the next frame (Engine.Step).
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.QueueLoad(sceneName, mode, false);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(NameAt(sceneBuildIndex), mode);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Engine.QueueLoad(sceneName, mode, true);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) =>
            LoadSceneAsync(NameAt(sceneBuildIndex), mode);

        public static AsyncOperation UnloadSceneAsync(string sceneName) => Engine.QueueUnload(Engine.SceneByHandle(GetSceneByName(sceneName).handle));
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => Engine.QueueUnload(Engine.SceneByHandle(GetSceneByBuildIndex(sceneBuildIndex).handle));
        public static AsyncOperation UnloadSceneAsync(Scene scene) => Engine.QueueUnload(Engine.SceneByHandle(scene.handle));

        public static void MoveGameObjectToScene(GameObject go, Scene scene) => Engine.MoveToScene(go, Engine.SceneByHandle(scene.handle));

        static string NameAt(int index)
        {
            if (index < 0 || index >= Engine.SceneNames.Count) throw new ArgumentException("Scene index " + index + " is not registered.");
            return Engine.SceneNames[index];
        }
    }
}
