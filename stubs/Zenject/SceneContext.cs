// Stand-in for Zenject.SceneContext (Zenject is not served here): on Awake runs its installers, then injects
// every MonoBehaviour of the loaded scenes and the DontDestroyOnLoad ones, then makes the NonLazy bindings.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Zenject
{
    // Awakes before the scene's other scripts, as Zenject's SceneContext does, so they wake injected.
    [DefaultExecutionOrder(-9999)]
    public class SceneContext : MonoBehaviour
    {
        [SerializeField] private List<MonoInstaller> _monoInstallers = new List<MonoInstaller>();

        public List<MonoInstaller> Installers
        {
            get { return _monoInstallers; }
            set { _monoInstallers = value; }
        }

        public DiContainer Container { get; private set; }

        private void Awake()
        {
            Container = new DiContainer();
            Container.Bind<DiContainer>().FromInstance(Container);
            foreach (var installer in _monoInstallers)
            {
                Container.Inject(installer);
                installer.InstallBindings();
            }
            Container.FlushInjectQueue();
            foreach (var behaviour in SceneBehaviours())
            {
                Container.Inject(behaviour);
            }
            Container.ResolveRoots();
        }

        private static List<MonoBehaviour> SceneBehaviours()
        {
            var result = new List<MonoBehaviour>();
            var seen = new HashSet<MonoBehaviour>();
            for (int i = 0; i < SceneManager.sceneCount; i++)
            {
                var scene = SceneManager.GetSceneAt(i);
                if (!scene.isLoaded)
                {
                    continue;
                }
                foreach (var root in scene.GetRootGameObjects())
                {
                    foreach (var behaviour in root.GetComponentsInChildren<MonoBehaviour>(true))
                    {
                        if (seen.Add(behaviour)) result.Add(behaviour);
                    }
                }
            }
            // Active objects outside the scenes' roots (DontDestroyOnLoad ones).
            foreach (var behaviour in FindObjectsOfType<MonoBehaviour>())
            {
                if (seen.Add(behaviour)) result.Add(behaviour);
            }
            return result;
        }
    }
}
