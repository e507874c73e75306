// Stand-in for UnityEngine.GameObject (the Unity engine is not available here): components, activation, tags and layers of a scene object.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> _components = new List<Component>();
        [NonSerialized] internal Transform _transform;
        [NonSerialized] internal bool _activeSelf = true;
        [NonSerialized] internal SceneData _scene;
        [NonSerialized] internal bool _destroying;
        [NonSerialized] string _tag = "Untagged";
        [NonSerialized] int _layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            _name = name;
            _transform = (Transform)Engine.Attach(this, typeof(Transform));
            Engine.PlaceNew(this);
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = _transform; !(t is null); t = t._parent)
                    if (!t._gameObject._activeSelf) return false;
                return true;
            }
        }
        public Scene scene => new Scene(Engine.SceneOf(this));
        /// <summary>
        /// Any string is stored and null becomes Untagged, while Unity throws for a tag that is not
        /// defined in the tag manager.
        /// </summary>
        public string tag { get => _tag; set => _tag = value ?? "Untagged"; }
        /// <summary>
        /// Any int is kept here; Unity accepts only layers 0 to 31 and reports an error for others.
        /// </summary>
        public int layer { get => _layer; set => _layer = value; }

        public bool CompareTag(string tag) => _tag == tag;

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type componentType) => Engine.AddComponent(this, componentType);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in _components)
                if (!c._destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>() => Engine.Collect<T>(this, false, true, false).ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(Engine.Collect<T>(this, false, true, false)); }
        public Component[] GetComponents(Type type) => Engine.Collect(this, type, false, true, false).ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var all = Engine.Collect(this, type, true, includeInactive, false, true);
            return all.Count > 0 ? all[0] : null;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Engine.Collect<T>(this, true, includeInactive, false).ToArray();
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(Engine.Collect<T>(this, true, includeInactive, false)); }
        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Engine.Collect(this, type, true, includeInactive, false).ToArray();

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);
        public Component GetComponentInParent(Type type) => GetComponentInParent(type, false);
        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            var all = Engine.Collect(this, type, false, includeInactive, true, true);
            return all.Count > 0 ? all[0] : null;
        }

        // Active objects of the loaded scenes, by name or by a path of names separated by '/'.
        public static GameObject Find(string name)
        {
            foreach (var root in Engine.SceneRoots())
            {
                if (!root.activeSelf) continue;
                if (name.Contains("/"))
                {
                    var path = name.TrimStart('/');
                    int slash = path.IndexOf('/');
                    if (root.name == path.Substring(0, slash))
                    {
                        var t = root._transform.Find(path.Substring(slash + 1));
                        if (!(t is null) && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                    continue;
                }
                foreach (var t in Engine.Descendants(root._transform, false))
                    if (t._gameObject._name == name) return t._gameObject;
            }
            return null;
        }
    }
}
