// Stand-in for UnityEngine.Resources (the Unity engine is not available here): assets are JSON files under Engine.ResourcesPath; missing art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        internal static void ClearCache() => _cache.Clear();

        static string Clean(string path) => path.Replace('\\', '/').Trim('/');
        static string FileOf(string path) => Path.Combine(Engine.ResourcesPath, Clean(path) + ".json");
        static string LastPart(string path) { var p = Clean(path); return p.Substring(p.LastIndexOf('/') + 1); }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        // Missing data assets (ScriptableObject, scripts) give null; missing art and prefabs give a placeholder named after the path.
        public static Object Load(string path, Type systemTypeInstance)
        {
            var asset = FromFile(path, systemTypeInstance);
            if (asset != null) return asset;
            if (File.Exists(FileOf(path))) return null;
            if (systemTypeInstance == typeof(Object) || typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) || typeof(MonoBehaviour).IsAssignableFrom(systemTypeInstance)) return null;
            // Unity's Resources.Load gives null for any path with no asset; only this stub builds
            // a placeholder here.
            return Placeholder(path, systemTypeInstance);
        }

        public static T[] LoadAll<T>(string path) where T : Object => Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o);
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var res = new List<Object>();
            var dir = Path.Combine(Engine.ResourcesPath, Clean(path));
            if (File.Exists(dir + ".json"))
            {
                var single = FromFile(path, systemTypeInstance);
                if (single != null) res.Add(single);
            }
            if (Directory.Exists(dir))
            {
                var files = Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (var f in files)
                {
                    var rel = Path.GetRelativePath(Engine.ResourcesPath, f).Replace('\\', '/');
                    var asset = FromFile(rel.Substring(0, rel.Length - 5), systemTypeInstance);
                    if (asset != null) res.Add(asset);
                }
            }
            return res.ToArray();
        }

        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // The load runs synchronously and the request is already complete when returned; in
            // Unity a ResourceRequest finishes on a later frame.
            var request = new ResourceRequest { _asset = Load(path, type) };
            request.Complete();
            return request;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is unloaded here and the operation is already complete; in Unity this frees
            // assets that are no longer referenced and finishes asynchronously.
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            // Unity frees the asset's memory. Here the object stays alive and only loses its cache
            // entries, so a later Load of the same path reads the JSON again and returns a new
            // object.
            foreach (var key in new List<string>(_cache.Keys))
                if (ReferenceEquals(_cache[key], assetToUnload)) _cache.Remove(key);
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Array.ConvertAll(FindObjectsOfTypeAll(typeof(T)), o => (T)o);
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var res = new List<Object>();
            foreach (var o in Engine.AllObjects())
                if (!o._destroyed && type.IsInstanceOfType(o)) res.Add(o);
            return res.ToArray();
        }

        // The asset of a JSON file, read once; a prefab (a script type) is a template GameObject holding it.
        static Object FromFile(string path, Type type)
        {
            var key = Clean(path);
            if (!_cache.TryGetValue(key, out var asset) || asset._destroyed)
            {
                _cache.Remove(key);
                var file = FileOf(path);
                if (!File.Exists(file)) return null;
                var data = JObject.Parse(File.ReadAllText(file));
                var concrete = UnityJson.ResolveType(data, type == typeof(GameObject) ? typeof(Object) : type);
                if (concrete == null && data["$type"] != null) concrete = UnityJson.ResolveType(data, typeof(Object));
                if (concrete == null) return type == typeof(GameObject) ? Placeholder(path, type) : null;
                asset = CreateAsset(concrete, data, LastPart(path));
                _cache[key] = asset;
            }
            return Fit(asset, type);
        }

        static Object Fit(Object asset, Type type)
        {
            if (type.IsInstanceOfType(asset)) return asset;
            var go = asset as GameObject ?? (asset as Component)?.gameObject;
            if (go is null) return null;
            if (type == typeof(GameObject)) return go;
            return typeof(Component).IsAssignableFrom(type) || type.IsInterface ? go.GetComponent(type) : null;
        }

        internal static Object CreateAsset(Type type, JObject data, string name)
        {
            data = (JObject)data.DeepClone();
            data.Remove("$type");
            object target;
            Object result;
            if (typeof(Component).IsAssignableFrom(type))
            {
                var go = Template(name);
                target = go.AddComponent(type);
                result = (Object)target ?? go;
            }
            else
            {
                result = (Object)Engine.NewInstance(type);
                result._name = name;
                target = result;
            }
            if (target != null) UnityJson.Populate(data, target);
            return result;
        }

        // A string in a field of an Object type: the asset at that path if its JSON exists, else a placeholder.
        internal static Object Reference(string path, Type type) => FromFile(path, type) ?? Placeholder(path, type);

        static GameObject Template(string name)
        {
            Engine._noScene++;
            try { return new GameObject(name); }
            finally { Engine._noScene--; }
        }

        static Object Placeholder(string path, Type type)
        {
            var key = Clean(path) + "|" + type.FullName;
            if (_cache.TryGetValue(key, out var cached) && !cached._destroyed) return cached;
            Object result;
            if (type == typeof(GameObject) || type == typeof(Object)) result = Template(path);
            else if (typeof(Component).IsAssignableFrom(type))
                result = type.IsAbstract ? null : Template(path).AddComponent(type);
            else if (type.IsAbstract) result = null;
            else
            {
                result = (Object)Engine.NewInstance(type);
                result._name = path;
            }
            if (result != null) _cache[key] = result;
            return result;
        }
    }
}
