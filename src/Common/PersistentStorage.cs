using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace Zalvevex.Common
{
    /// <summary>
    /// The game's save: typed values by key, kept in memory and written to PlayerPrefs by Save,
    /// and when the application is paused or quits, as Unity keeps its stored values then.
    /// Objects are kept by reference and turned into JSON (Unity rules: public and [SerializeField]
    /// fields) only when saved, so changes made to them after SetObject are saved too.
    /// </summary>
    public static class PersistentStorage
    {
        const string KeysKey = "PersistentStorage.keys";
        const string DontSyncKey = "PersistentStorage.dontSync";

        static readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        static readonly Dictionary<string, object> _objects = new Dictionary<string, object>();
        static readonly HashSet<string> _dontSync = new HashSet<string>();
        static readonly HashSet<string> _writtenKeys = new HashSet<string>();
        static readonly Dictionary<string, Action> _registered = new Dictionary<string, Action>();
        static bool _isRead;
        static Listener _listener;
        static bool _cleared;

        /// <summary>
        /// Raised after a Load, so holders read their values again.
        /// </summary>
        public static BetterEvent Loaded = new BetterEvent(50);

        /// <summary>
        /// Raised at the start of Save, so holders put their values in first.
        /// </summary>
        public static BetterEvent Saving = new BetterEvent(50);

        internal static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldsResolver(),
            TypeNameHandling = TypeNameHandling.Auto,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            NullValueHandling = NullValueHandling.Include,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
        };

        #region Values

        public static bool GetBool(string key, bool defaultValue = false)
        {
            string text;
            return TryGet(key, out text) ? text == "1" || text == "True" : defaultValue;
        }

        public static void SetBool(string key, bool value)
        {
            Set(key, value ? "1" : "0");
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string text;
            int value;
            return TryGet(key, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static long GetLong(string key, long defaultValue = 0L)
        {
            string text;
            long value;
            return TryGet(key, out text) && long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                ? value : defaultValue;
        }

        public static void SetLong(string key, long value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue = null)
        {
            string text;
            return TryGet(key, out text) ? text : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static DateTime GetDate(string key, DateTime defaultValue = default(DateTime))
        {
            long binary;
            string text;
            return TryGet(key, out text) && long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out binary)
                ? DateTime.FromBinary(binary) : defaultValue;
        }

        public static void SetDate(string key, DateTime value)
        {
            // ToBinary keeps the kind (local or UTC) along with the ticks.
            Set(key, value.ToBinary().ToString(CultureInfo.InvariantCulture));
        }

        public static List<string> GetStringList(string key)
        {
            string text;
            if (!TryGet(key, out text) || string.IsNullOrEmpty(text))
                return null;
            try
            {
                return JsonConvert.DeserializeObject<List<string>>(text);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static void SetStringList(string key, List<string> value)
        {
            Set(key, value == null ? null : JsonConvert.SerializeObject(value));
        }

        #endregion

        #region Objects

        /// <summary>
        /// The object last set under the key, or one read from its saved JSON (default when there
        /// is none or it does not fit T).
        /// </summary>
        public static T GetObject<T>(string key)
        {
            EnsureRead();
            object stored;
            if (_objects.TryGetValue(key, out stored))
                return stored is T ? (T)stored : default(T);
            string text;
            if (!_values.TryGetValue(key, out text) || string.IsNullOrEmpty(text))
                return default(T);
            try
            {
                var value = JsonConvert.DeserializeObject<T>(text, JsonSettings);
                if (value != null)
                    _objects[key] = value;
                return value;
            }
            catch (Exception e)
            {
                Debug.LogWarning("PersistentStorage: cannot read " + key + " as " + typeof(T).Name + ": " + e.Message);
                return default(T);
            }
        }

        public static void SetObject<T>(string key, T value)
        {
            EnsureRead();
            if (value == null)
            {
                _objects.Remove(key);
                _values[key] = null;
                return;
            }
            _objects[key] = value;
        }

        /// <summary>
        /// Hands the object saved under the key (or a new one) to the setter now and after every
        /// Load; the object is saved with the storage from then on.
        /// </summary>
        public static void RegisterObject<T>(string key, Action<T> setter) where T : class, new()
        {
            Action deliver = () =>
            {
                var value = GetObject<T>(key);
                if (value == null)
                {
                    value = new T();
                    SetObject(key, value);
                }
                setter(value);
            };
            _registered[key] = deliver;
            deliver();
        }

        #endregion

        #region Keys

        public static bool HasKey(string key)
        {
            EnsureRead();
            return _objects.ContainsKey(key) || _values.ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            EnsureRead();
            _objects.Remove(key);
            _values.Remove(key);
        }

        /// <summary>
        /// The key stays on this device: it is not sent to the cloud save, and a cloud load keeps
        /// the local value.
        /// </summary>
        public static void SetDontSync(string key)
        {
            EnsureRead();
            _dontSync.Add(key);
        }

        /// <summary>
        /// Forgets every value, in memory and in PlayerPrefs.
        /// </summary>
        public static void Clear()
        {
            EnsureRead();
            _values.Clear();
            _objects.Clear();
            _dontSync.Clear();
            WriteLocal();
            // A cleared save stays cleared until it is read again: the next start is a new player's.
            _cleared = true;
        }

        #endregion

        #region Save and load

        public static void Save()
        {
            Save(true);
        }

        /// <summary>
        /// Writes every value to PlayerPrefs; with syncWithCloud, a device synced with the cloud
        /// also uploads the values that are not kept local.
        /// </summary>
        public static void Save(bool syncWithCloud)
        {
            EnsureRead();
            Saving.Invoke();
            foreach (var pair in _objects.ToList())
            {
                try
                {
                    _values[pair.Key] = JsonConvert.SerializeObject(pair.Value, typeof(object), JsonSettings);
                }
                catch (Exception e)
                {
                    Debug.LogError("PersistentStorage: cannot save " + pair.Key + ": " + e.Message);
                }
            }
            WriteLocal();
            if (syncWithCloud && CloudSaveManager.IsDeviceSynced)
            {
                CloudSaveManager.Upload(_values.Where(p => !_dontSync.Contains(p.Key))
                    .ToDictionary(p => p.Key, p => p.Value));
            }
        }

        /// <summary>
        /// Reads the values again, from PlayerPrefs or, with fromCloud, from the cloud save (local
        /// only keys are kept), then raises Loaded.
        /// </summary>
        public static void Load(bool fromCloud)
        {
            if (!fromCloud)
            {
                ReadLocal();
                AfterLoad();
                return;
            }
            EnsureRead();
            CloudSaveManager.Download(cloudValues =>
            {
                if (cloudValues != null)
                {
                    foreach (var key in _values.Keys.Concat(_objects.Keys).Where(k => !_dontSync.Contains(k)).ToList())
                    {
                        _values.Remove(key);
                        _objects.Remove(key);
                    }
                    foreach (var pair in cloudValues)
                    {
                        if (_dontSync.Contains(pair.Key))
                            continue;
                        _values[pair.Key] = pair.Value;
                        _objects.Remove(pair.Key);
                    }
                }
                AfterLoad();
            });
        }

        static void AfterLoad()
        {
            foreach (var deliver in _registered.Values.ToList())
                deliver();
            Loaded.Invoke();
        }

        static void EnsureRead()
        {
            if (!_isRead)
                ReadLocal();
        }

        static void ReadLocal()
        {
            _isRead = true;
            _cleared = false;
            if (_listener == null)
            {
                var go = new GameObject("PersistentStorage");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _listener = go.AddComponent<Listener>();
            }
            _values.Clear();
            _objects.Clear();
            _dontSync.Clear();
            _writtenKeys.Clear();
            foreach (var key in ReadList(KeysKey))
            {
                _writtenKeys.Add(key);
                if (PlayerPrefs.HasKey(key))
                    _values[key] = PlayerPrefs.GetString(key);
            }
            foreach (var key in ReadList(DontSyncKey))
                _dontSync.Add(key);
        }

        static void WriteLocal()
        {
            // Keys deleted since the last write leave PlayerPrefs too.
            foreach (var key in _writtenKeys)
            {
                if (!_values.ContainsKey(key))
                    PlayerPrefs.DeleteKey(key);
            }
            _writtenKeys.Clear();
            foreach (var pair in _values)
            {
                if (pair.Value == null)
                    PlayerPrefs.DeleteKey(pair.Key);
                else
                    PlayerPrefs.SetString(pair.Key, pair.Value);
                _writtenKeys.Add(pair.Key);
            }
            PlayerPrefs.SetString(KeysKey, JsonConvert.SerializeObject(_writtenKeys.ToList()));
            PlayerPrefs.SetString(DontSyncKey, JsonConvert.SerializeObject(_dontSync.ToList()));
            PlayerPrefs.Save();
        }

        static List<string> ReadList(string prefsKey)
        {
            if (!PlayerPrefs.HasKey(prefsKey))
                return new List<string>();
            try
            {
                return JsonConvert.DeserializeObject<List<string>>(PlayerPrefs.GetString(prefsKey)) ?? new List<string>();
            }
            catch (JsonException)
            {
                return new List<string>();
            }
        }

        class Listener : MonoBehaviour
        {
            void OnApplicationPause(bool paused)
            {
                if (paused && !_cleared)
                    Save(true);
            }

            void OnApplicationQuit()
            {
                if (!_cleared)
                    Save(true);
            }
        }

        static bool TryGet(string key, out string text)
        {
            EnsureRead();
            return _values.TryGetValue(key, out text);
        }

        static void Set(string key, string value)
        {
            EnsureRead();
            _objects.Remove(key);
            _values[key] = value;
        }

        #endregion

        /// <summary>
        /// Serializes as Unity does: fields only, public ones and [SerializeField] ones, no engine
        /// objects or delegates; objects without a parameterless constructor are made blank.
        /// </summary>
        class UnityFieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                var names = new HashSet<string>();
                for (var type = objectType; type != null && type != typeof(object); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
                            continue;
                        if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), false))
                            continue;
                        if (typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) || typeof(Delegate).IsAssignableFrom(field.FieldType))
                            continue;
                        // A field hidden by one of the same name in a subclass is left out.
                        if (names.Add(field.Name))
                            members.Add(field);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                if (!objectType.IsAbstract && !objectType.IsInterface && !objectType.IsValueType
                    && objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                {
                    contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                    contract.DefaultCreatorNonPublic = false;
                }
                return contract;
            }
        }
    }
}
