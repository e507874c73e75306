using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Zalvevex.Common
{
    /// <summary>
    /// Loads and unloads scenes additively beside the active (main) scene; every other loaded
    /// scene counts as a sub-scene.
    /// </summary>
    public static class SubSceneManager
    {
        static readonly List<Coroutine> _routines = new List<Coroutine>();
        static readonly Dictionary<string, AsyncOperation> _unloading = new Dictionary<string, AsyncOperation>();

        /// <summary>
        /// Progress (0 to 1) of the load in progress; 1 when nothing is loading.
        /// </summary>
        public static float LoadProgress { get; private set; }

        public static List<SubScene> GetAllSubScenes()
        {
            var subScenes = new List<SubScene>();
            var active = SceneManager.GetActiveScene();
            for (int i = 0; i < SceneManager.sceneCount; i++)
            {
                var scene = SceneManager.GetSceneAt(i);
                if (scene.isLoaded)
                    subScenes.Add(new SubScene(scene));
            }
            return subScenes;
        }

        /// <summary>
        /// The loaded sub-scene of that name, or null.
        /// </summary>
        public static SubScene GetSubScene(string name)
        {
            var scene = SceneManager.GetSceneByName(name);
            return scene.IsValid() && scene.isLoaded ? new SubScene(scene) : null;
        }

        public static bool IsSubSceneLoaded(string name)
        {
            return GetSubScene(name) != null;
        }

        /// <summary>
        /// Loads the scene additively and then hands it to loaded (null if it did not load). The
        /// on-demand resources tag is not needed here: every scene ships with the game.
        /// </summary>
        public static void LoadSubScene(string name, Action<SubScene> loaded, string odrTag = null)
        {
            var runner = AsyncHelper.Runner;
            _routines.Add(runner.StartCoroutine(LoadRoutine(name, loaded)));
        }

        public static void UnloadSubScene(string name, bool unloadUnusedAssets)
        {
            if (!IsSubSceneLoaded(name))
                return;
            _unloading[name] = SceneManager.UnloadSceneAsync(name);
            if (unloadUnusedAssets)
                Resources.UnloadUnusedAssets();
        }

        public static void StopLoadRoutines()
        {
            var runner = AsyncHelper.Runner;
            foreach (var routine in _routines)
            {
                if (routine != null)
                    runner.StopCoroutine(routine);
            }
            _routines.Clear();
            LoadProgress = 1f;
        }

        static IEnumerator LoadRoutine(string name, Action<SubScene> loaded)
        {
            // A scene of that name still unloading is waited for, so it is loaded anew.
            AsyncOperation unloading;
            if (_unloading.TryGetValue(name, out unloading))
            {
                while (unloading != null && !unloading.isDone)
                    yield return null;
                _unloading.Remove(name);
            }
            var existing = GetSubScene(name);
            if (existing == null)
            {
                LoadProgress = 0f;
                var operation = SceneManager.LoadSceneAsync(name, LoadSceneMode.Additive);
                while (operation != null && !operation.isDone)
                {
                    LoadProgress = operation.progress;
                    yield return null;
                }
                existing = GetSubScene(name);
            }
            LoadProgress = 1f;
            if (loaded != null)
                loaded(existing);
        }
    }
}
