// Stand-in engine internals (the Unity engine is not available here): object registry, component messages, activation and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<int, Object> _objects = new Dictionary<int, Object>();
        static int _nextId;
        static readonly List<MonoBehaviour> _updaters = new List<MonoBehaviour>();
        static List<MonoBehaviour> _startPending = new List<MonoBehaviour>();
        static readonly List<Object> _pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<Object, double>> _delayedDestroy = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<Type, int> _orders = new Dictionary<Type, int>();
        internal static int _noScene;

        internal static int NewInstanceId() => ++_nextId;
        internal static void Track(Object o) => _objects[o._instanceId] = o;
        internal static Object FindById(int id) => _objects.TryGetValue(id, out var o) && !o._destroyed ? o : null;
        internal static IEnumerable<Object> AllObjects() => new List<Object>(_objects.Values);

        // Instance method by name (any visibility, inherited) with the given number of parameters.
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (_methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(Declared))
                    if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition) { found = m; break; }
                if (found != null) break;
            }
            _methods[key] = found;
            return found;
        }

        // Calls a message (Awake, Update, OnApplicationPause(bool)…) if the component's class has it.
        internal static void Send(Component c, string message, object arg = null)
        {
            var m = FindMethod(c.GetType(), message, arg == null ? 0 : 1);
            if (m == null) return;
            try
            {
                var result = m.Invoke(c, arg == null ? null : new[] { arg });
                // Any message that returns IEnumerator is started as a coroutine here, Awake and
                // Update included. Unity lets Start and event messages run as coroutines, but not
                // Awake or Update.
                if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (Exception ex) { Report(ex); }
        }

        static int ExecutionOrder(Type t)
        {
            if (_orders.TryGetValue(t, out var order)) return order;
            var a = (DefaultExecutionOrder)Attribute.GetCustomAttribute(t, typeof(DefaultExecutionOrder), true);
            return _orders[t] = a?.order ?? 0;
        }

        internal static Component Attach(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = go;
            go._components.Add(c);
            return c;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go is null || go._destroyed) return null;
            if (type == typeof(Transform)) return go._transform;
            if (type == typeof(RectTransform)) return go._transform as RectTransform ?? ToRectTransform(go);
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent: can't add " + type.Name + " to " + go._name);
                return null;
            }
            foreach (RequireComponent rc in Attribute.GetCustomAttributes(type, typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && !req.IsAbstract && go.GetComponent(req) is null) AddComponent(go, req);
            var c = Attach(go, type);
            if (IsLive(go)) Apply(c);
            return c;
        }

        static RectTransform ToRectTransform(GameObject go)
        {
            var old = go._transform;
            var rt = (RectTransform)Attach(go, typeof(RectTransform));
            go._components.Remove(rt);
            go._components[go._components.IndexOf(old)] = rt;
            rt.localPosition = old.localPosition;
            rt.localRotation = old.localRotation;
            rt.localScale = old.localScale;
            rt._parent = old._parent;
            if (!(old._parent is null)) old._parent._children[old._parent._children.IndexOf(old)] = rt;
            foreach (var child in old._children) { child._parent = rt; rt._children.Add(child); }
            go._transform = rt;
            old._destroyed = true;
            _objects.Remove(old._instanceId);
            return rt;
        }

        // In a loaded scene (not being built) and active up to the root.
        internal static bool IsLive(GameObject go)
        {
            if (go is null || go._destroyed || go._destroying) return false;
            var t = go._transform;
            while (true)
            {
                if (!t._gameObject._activeSelf) return false;
                if (t._parent is null) break;
                t = t._parent;
            }
            var s = t._gameObject._scene;
            return s != null && s.isLoaded && !s.building;
        }

        // Brings one component to the state its object asks for: Awake once, then OnEnable/OnDisable.
        internal static void Apply(Component c)
        {
            if (c._destroyed) return;
            var go = c._gameObject;
            bool live = IsLive(go);
            if (live && !c._awoken)
            {
                c._awoken = true;
                if (c is MonoBehaviour mb)
                {
                    _startPending.Add(mb);
                    if (FindMethod(mb.GetType(), "Update", 0) != null || FindMethod(mb.GetType(), "LateUpdate", 0) != null) AddUpdater(mb);
                }
                Send(c, "Awake");
                if (c._destroyed) return;
                live = IsLive(go);
            }
            bool want = live && (!(c is Behaviour b) || b.enabled);
            if (want && !c._enabledCalled) { c._enabledCalled = true; Send(c, "OnEnable"); }
            else if (!want && c._enabledCalled) { c._enabledCalled = false; Send(c, "OnDisable"); }
            if (!live && c is MonoBehaviour m) StopCoroutines(m, co => true);
        }

        internal static void Refresh(GameObject go) => RefreshMany(new[] { go });

        internal static void RefreshMany(IEnumerable<GameObject> roots)
        {
            var list = new List<Component>();
            foreach (var go in roots)
                if (!(go is null) && !go._destroyed)
                    foreach (var t in Descendants(go._transform, true)) list.AddRange(t._gameObject._components);
            var sorted = new List<KeyValuePair<int, Component>>();
            for (int i = 0; i < list.Count; i++) sorted.Add(new KeyValuePair<int, Component>(i, list[i]));
            sorted.Sort((a, b) =>
            {
                int o = ExecutionOrder(a.Value.GetType()).CompareTo(ExecutionOrder(b.Value.GetType()));
                return o != 0 ? o : a.Key.CompareTo(b.Key);
            });
            foreach (var p in sorted) Apply(p.Value);
        }

        static void AddUpdater(MonoBehaviour mb)
        {
            int order = ExecutionOrder(mb.GetType()), i = _updaters.Count;
            while (i > 0 && ExecutionOrder(_updaters[i - 1].GetType()) > order) i--;
            _updaters.Insert(i, mb);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 100 && _startPending.Count > 0; pass++)
            {
                var list = _startPending;
                _startPending = new List<MonoBehaviour>();
                bool any = false;
                foreach (var mb in list)
                {
                    if (mb._destroyed || mb._started) continue;
                    if (!mb.isActiveAndEnabled) { _startPending.Add(mb); continue; }
                    mb._started = true;
                    any = true;
                    Send(mb, "Start");
                }
                if (!any) break;
            }
        }

        static void RunUpdates(string message)
        {
            foreach (var mb in _updaters.ToArray())
                if (!mb._destroyed && mb._started && mb.isActiveAndEnabled) Send(mb, message);
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (t <= 0f) _pendingDestroy.Add(obj);
            else _delayedDestroy.Add(new KeyValuePair<Object, double>(obj, Time._time + t));
        }

        static void ProcessDestroys()
        {
            for (int i = 0; i < _delayedDestroy.Count; i++)
                if (_delayedDestroy[i].Value <= Time._time + 1e-5)
                {
                    _pendingDestroy.Add(_delayedDestroy[i].Key);
                    _delayedDestroy.RemoveAt(i--);
                }
            for (int pass = 0; pass < 100 && _pendingDestroy.Count > 0; pass++)
            {
                var list = _pendingDestroy.ToArray();
                _pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            _updaters.RemoveAll(mb => mb._destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj._destroyed) return;
            // Any Object that is not a Component is only marked and unregistered here, with no
            // OnDisable or OnDestroy. Unity sends both to a ScriptableObject it destroys.
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
            else if (obj is Component c) DestroyComponent(c);
            else { obj._destroyed = true; _objects.Remove(obj._instanceId); }
        }

        static void DestroyComponent(Component c)
        {
            if (c._enabledCalled) { c._enabledCalled = false; Send(c, "OnDisable"); }
            if (c._awoken) Send(c, "OnDestroy");
            c._gameObject._components.Remove(c);
            Kill(c);
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go._destroying || go._destroyed) return;
            var all = new List<GameObject>();
            foreach (var t in Descendants(go._transform, true)) { all.Add(t._gameObject); t._gameObject._destroying = true; }
            var comps = new List<Component>();
            foreach (var g in all) comps.AddRange(g._components);
            foreach (var c in comps)
                if (c._enabledCalled) { c._enabledCalled = false; Send(c, "OnDisable"); }
            foreach (var c in comps)
                if (c._awoken && !c._destroyed) Send(c, "OnDestroy");
            var tr = go._transform;
            if (tr._parent is null) go._scene?.roots.Remove(go);
            else tr._parent._children.Remove(tr);
            foreach (var c in comps) Kill(c);
            foreach (var g in all) { g._destroyed = true; _objects.Remove(g._instanceId); }
        }

        static void Kill(Component c)
        {
            c._destroyed = true;
            _objects.Remove(c._instanceId);
            if (c is MonoBehaviour mb)
            {
                StopCoroutines(mb, co => true);
                CancelInvokes(mb, null);
            }
        }

        // Depth first, parent before children; inactive subtrees skipped unless asked for.
        internal static IEnumerable<Transform> Descendants(Transform root, bool includeInactive)
        {
            var stack = new Stack<Transform>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                if (!includeInactive && !t._gameObject._activeSelf) continue;
                yield return t;
                for (int i = t._children.Count - 1; i >= 0; i--) stack.Push(t._children[i]);
            }
        }

        internal static List<T> Collect<T>(GameObject go, bool children, bool includeInactive, bool parents)
        {
            var res = new List<T>();
            foreach (var c in Collect(go, typeof(T), children, includeInactive, parents)) res.Add((T)(object)c);
            return res;
        }

        internal static List<Component> Collect(GameObject go, Type type, bool children, bool includeInactive, bool parents, bool firstOnly = false)
        {
            var gos = new List<GameObject>();
            if (children)
            {
                if (includeInactive || go.activeInHierarchy)
                    foreach (var t in Descendants(go._transform, includeInactive)) gos.Add(t._gameObject);
            }
            else if (parents)
            {
                for (var t = go._transform; !(t is null); t = t._parent)
                    if (includeInactive || t._gameObject.activeInHierarchy) gos.Add(t._gameObject);
            }
            else gos.Add(go);
            var res = new List<Component>();
            foreach (var g in gos)
                foreach (var c in g._components)
                    if (!c._destroyed && type.IsInstanceOfType(c))
                    {
                        res.Add(c);
                        if (firstOnly) return res;
                    }
            return res;
        }

        // Components/GameObjects of active objects in loaded scenes; other Object types from the registry.
        internal static List<Object> FindObjects(Type type, bool includeInactive)
        {
            var res = new List<Object>();
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) || type.IsInterface)
            {
                foreach (var root in SceneRoots())
                    foreach (var t in Descendants(root._transform, includeInactive))
                    {
                        if (type == typeof(GameObject)) { res.Add(t._gameObject); continue; }
                        foreach (var c in t._gameObject._components)
                            if (!c._destroyed && type.IsInstanceOfType(c)) res.Add(c);
                    }
            }
            else
                foreach (var o in AllObjects())
                    if (!o._destroyed && type.IsInstanceOfType(o)) res.Add(o);
            return res;
        }
    }
}
