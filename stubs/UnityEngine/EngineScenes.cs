// Stand-in engine internals (the Unity engine is not available here): scenes built by code the host registers, loaded at the start of a frame.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal sealed class SceneData
    {
        public string name;
        public int buildIndex = -1;
        public int handle;
        public bool isLoaded;
        public bool building;
        public readonly List<GameObject> roots = new List<GameObject>();
    }

    public static partial class Engine
    {
        sealed class SceneRequest
        {
            public string Name;
            public LoadSceneMode Mode;
            public AsyncOperation Op;
            public bool Async;
            public SceneData Unload;
            public int Frames;
        }

        static readonly List<string> _sceneNames = new List<string>();
        static readonly Dictionary<string, Action> _sceneBuilds = new Dictionary<string, Action>();
        static readonly List<SceneData> _scenes = new List<SceneData>();
        static readonly Dictionary<int, SceneData> _handles = new Dictionary<int, SceneData>();
        static readonly List<SceneRequest> _sceneQueue = new List<SceneRequest>();
        static SceneData _active, _ddol, _building;
        static int _nextHandle;

        static Engine() { ResetScenes(); }

        // The code that creates a scene's root objects; its build index is the registration order.
        public static void RegisterScene(string name, Action build)
        {
            if (!_sceneBuilds.ContainsKey(name)) _sceneNames.Add(name);
            _sceneBuilds[name] = build;
        }

        internal static IReadOnlyList<SceneData> LoadedScenes => _scenes;
        internal static SceneData SceneByHandle(int handle) => _handles.TryGetValue(handle, out var s) ? s : null;

        static SceneData NewScene(string name)
        {
            var s = new SceneData { name = name, handle = ++_nextHandle, buildIndex = _sceneNames.IndexOf(name) };
            _handles[s.handle] = s;
            return s;
        }

        static void ResetScenes()
        {
            _scenes.Clear();
            _handles.Clear();
            _sceneQueue.Clear();
            _nextHandle = 0;
            _active = null;
            _building = null;
            _ddol = NewScene("DontDestroyOnLoad");
            _ddol.isLoaded = true;
        }

        // The active scene; an empty "Untitled" one is made when none is loaded.
        internal static SceneData ActiveScene()
        {
            if (_active == null)
            {
                _active = NewScene("Untitled");
                _active.isLoaded = true;
                _scenes.Add(_active);
            }
            return _active;
        }

        internal static void SetActive(SceneData s)
        {
            _active = s;
        }

        internal static void PlaceNew(GameObject go)
        {
            if (_noScene > 0) return;
            var s = _building ?? ActiveScene();
            go._scene = s;
            s.roots.Add(go);
        }

        internal static SceneData SceneOf(GameObject go) => go._transform.root._gameObject._scene;

        internal static List<GameObject> SceneRoots()
        {
            var list = new List<GameObject>();
            foreach (var s in _scenes) list.AddRange(s.roots);
            if (_ddol != null) list.AddRange(_ddol.roots);
            return list;
        }

        internal static void Reparent(Transform t, Transform parent)
        {
            var go = t._gameObject;
            var scene = SceneOf(go);
            if (t._parent is null) scene?.roots.Remove(go);
            else t._parent._children.Remove(t);
            t._parent = parent;
            if (parent is null)
            {
                go._scene = scene;
                scene?.roots.Add(go);
            }
            else
            {
                go._scene = null;
                parent._children.Add(t);
            }
        }

        internal static void SetRootIndex(GameObject go, int index)
        {
            var roots = SceneOf(go)?.roots;
            if (roots == null) return;
            roots.Remove(go);
            roots.Insert(Mathf.Clamp(index, 0, roots.Count), go);
        }

        internal static void MoveToDontDestroyOnLoad(GameObject go) => MoveToScene(go._transform.root._gameObject, _ddol);

        internal static void MoveToScene(GameObject root, SceneData target)
        {
            var from = root._scene;
            // A child object, a null target or an object with no scene is ignored silently here,
            // whereas Unity reports an error when asked to move anything but a root object.
            if (from == null || target == null || ReferenceEquals(from, target) || !(root._transform._parent is null)) return;
            from.roots.Remove(root);
            target.roots.Add(root);
            root._scene = target;
        }

        internal static AsyncOperation QueueLoad(string name, LoadSceneMode mode, bool async)
        {
            var op = new AsyncOperation();
            _sceneQueue.Add(new SceneRequest { Name = name, Mode = mode, Op = op, Async = async });
            return op;
        }

        internal static AsyncOperation QueueUnload(SceneData s)
        {
            var op = new AsyncOperation();
            if (s == null) { op.Complete(); return op; }
            _sceneQueue.Add(new SceneRequest { Unload = s, Op = op });
            return op;
        }

        // Requests run in order; an async load reports progress for a frame, then activates (when allowed).
        static void ProcessSceneQueue()
        {
            while (_sceneQueue.Count > 0)
            {
                var r = _sceneQueue[0];
                if (r.Unload == null && r.Async)
                {
                    r.Frames++;
                    // The 0.5 of the first frame is a fixed value; after that, as in Unity,
                    // progress holds at 0.9 while allowSceneActivation is false.
                    r.Op.progress = r.Frames == 1 ? 0.5f : 0.9f;
                    if (r.Frames < 2 || !r.Op.allowSceneActivation) break;
                }
                _sceneQueue.RemoveAt(0);
                if (r.Unload != null) UnloadNow(r.Unload);
                else LoadNow(r.Name, r.Mode);
                r.Op.Complete();
            }
        }

        static void LoadNow(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var old in _scenes.ToArray()) UnloadNow(old);
            var s = NewScene(name);
            s.building = true;
            _scenes.Add(s);
            if (mode == LoadSceneMode.Single || _active == null) SetActive(s);
            // A name that was never registered leaves build null, so the load still succeeds with
            // an empty scene; Unity instead logs an error and loads nothing for a scene missing
            // from the build settings.
            _sceneBuilds.TryGetValue(name, out var build);
            var previous = _building;
            _building = s;
            try { build?.Invoke(); }
            catch (Exception ex) { Report(ex); }
            finally { _building = previous; }
            s.building = false;
            s.isLoaded = true;
            var roots = new List<GameObject>(s.roots);
            roots.AddRange(_ddol.roots); // objects the build marked DontDestroyOnLoad
            RefreshMany(roots);
        }

        static void UnloadNow(SceneData s)
        {
            if (!_scenes.Contains(s)) return;
            foreach (var root in s.roots.ToArray()) DestroyGameObject(root);
            s.isLoaded = false;
            _scenes.Remove(s);
            // Unity refuses to unload the last loaded scene; here it is removed and there is no
            // active scene until ActiveScene makes an Untitled one.
            if (ReferenceEquals(_active, s)) _active = _scenes.Count > 0 ? _scenes[0] : null;
        }
    }
}
