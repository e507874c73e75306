using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zalvevex.Common
{
    /// <summary>
    /// Loads assets from Resources once and keeps them by path, so an asset can be unloaded by
    /// its path and the path of a loaded texture found again.
    /// </summary>
    public static class ResourcesManager
    {
        static readonly Dictionary<string, Object> _byPath = new Dictionary<string, Object>();
        static readonly Dictionary<Object, string> _paths = new Dictionary<Object, string>();

        /// <summary>
        /// A texture (every caller loads textures this way).
        /// </summary>
        public static Object Load(string path)
        {
            return Get<Texture2D>(path);
        }

        public static Mesh LoadMesh(string path)
        {
            return Get<Mesh>(path);
        }

        /// <summary>
        /// Loads in the background and hands the asset to the callback when it is in.
        /// </summary>
        public static void LoadAsync(string path, Action<Object> loaded)
        {
            AsyncHelper.Runner.StartCoroutine(LoadRoutine<Object>(path, loaded));
        }

        public static void MeshAllocatorAsync(string path, Action<Object> loaded)
        {
            AsyncHelper.Runner.StartCoroutine(LoadRoutine<Mesh>(path, loaded));
        }

        public static void Unload(string path)
        {
            if (string.IsNullOrEmpty(path))
                return;
            Object asset;
            if (!_byPath.TryGetValue(path, out asset))
                return;
            _byPath.Remove(path);
            if (!ReferenceEquals(asset, null))
            {
                _paths.Remove(asset);
                if (asset != null && !(asset is GameObject))
                    Resources.UnloadAsset(asset);
            }
        }

        /// <summary>
        /// The path a texture was loaded from here, or null.
        /// </summary>
        public static string GetPath(Texture2D texture)
        {
            string path;
            return !ReferenceEquals(texture, null) && _paths.TryGetValue(texture, out path) ? path : null;
        }

        static T Get<T>(string path) where T : Object
        {
            if (string.IsNullOrEmpty(path))
                return null;
            Object cached;
            if (_byPath.TryGetValue(path, out cached) && cached != null && cached is T)
                return (T)cached;
            var asset = Resources.Load<T>(path);
            Keep(path, asset);
            return asset;
        }

        static IEnumerator LoadRoutine<T>(string path, Action<Object> loaded) where T : Object
        {
            Object cached;
            if (string.IsNullOrEmpty(path) || (_byPath.TryGetValue(path, out cached) && cached != null && cached is T))
            {
                yield return null;
                loaded(string.IsNullOrEmpty(path) ? null : _byPath[path]);
                yield break;
            }
            var request = Resources.LoadAsync<T>(path);
            yield return request;
            Keep(path, request.asset);
            loaded(request.asset);
        }

        static void Keep(string path, Object asset)
        {
            if (asset == null)
                return;
            _byPath[path] = asset;
            _paths[asset] = path;
        }
    }
}
