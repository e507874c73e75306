// Stand-in for UnityEngine.SceneManagement.SceneManager (the Unity engine is not available here): loads the scenes registered with Engine.RegisterScene.

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static int sceneCount => Engine.LoadedScenes.Count;

        public static Scene GetActiveScene() => new Scene(Engine.ActiveScene());
        public static Scene GetSceneAt(int index) => new Scene(Engine.LoadedScenes[index]);
        public static Scene GetSceneByName(string name)
        {
            foreach (var s in Engine.LoadedScenes)
                if (s.name == name) return new Scene(s);
            return default(Scene);
        }

        // Loads happen at the start of the next frame (Engine.Step).
        public static void LoadScene(string sceneName) => Engine.QueueLoad(sceneName, LoadSceneMode.Single, false);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => Engine.QueueLoad(sceneName, mode, true);

        public static AsyncOperation UnloadSceneAsync(string sceneName) => Engine.QueueUnload(Engine.SceneByHandle(GetSceneByName(sceneName).handle));
    }
}
