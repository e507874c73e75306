// Stand-in for Unity's serialization rules (the Unity engine is not available here): Newtonsoft set up to fill public and [SerializeField] fields by name.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    internal static class UnityJson
    {
        internal static readonly JsonSerializer Serializer = JsonSerializer.Create(Settings());

        internal static JsonSerializerSettings Settings() => new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            Converters = { new ReferenceConverter() },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
        };

        internal static void Populate(JObject data, object target)
        {
            using (var reader = data.CreateReader()) Serializer.Populate(reader, target);
        }

        // The concrete type named by "$type" (full or short name) that fits the expected type.
        internal static Type ResolveType(JObject data, Type expected)
        {
            var name = (string)data["$type"];
            if (name == null) return expected.IsAbstract || expected.IsInterface || expected == typeof(Object) ? null : expected;
            if (_types.TryGetValue(name + "|" + expected.FullName, out var cached)) return cached;
            Type found = null;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException ex) { types = ex.Types; }
                foreach (var t in types)
                    if (t != null && (t.FullName == name || t.Name == name) && expected.IsAssignableFrom(t) && !t.IsAbstract) { found = t; break; }
                if (found != null) break;
            }
            return _types[name + "|" + expected.FullName] = found;
        }

        static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        sealed class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var list = new List<MemberInfo>();
                var seen = new HashSet<string>();
                for (var t = objectType; t != null && t != typeof(object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        // Field types need no [Serializable] attribute here, and dictionary fields
                        // are written too; Unity's serializer leaves out custom classes without
                        // that attribute and dictionary fields.
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && seen.Add(f.Name)) list.Add(f);
                    }
                return list;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }
        }

        // UnityEngine.Object fields: a string names an asset (loaded if its JSON exists, else a placeholder);
        // an object is an inline asset; a number is an instance id (as JsonUtility writes). Abstract fields take "$type".
        sealed class ReferenceConverter : JsonConverter
        {
            /// <summary>
            /// Unity's serializer skips plain fields of abstract or interface type unless they
            /// carry [SerializeReference]; here any such type outside namespaces starting with
            /// System is read from an object whose "$type" names the concrete class.
            /// </summary>
            public override bool CanConvert(Type t) =>
                typeof(Object).IsAssignableFrom(t) || t == typeof(LayerMask)
                || ((t.IsAbstract || t.IsInterface) && !(t.Namespace ?? "").StartsWith("System") && !t.IsGenericType);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                var token = JToken.Load(reader);
                if (token.Type == JTokenType.Null) return null;
                if (objectType == typeof(LayerMask))
                    return token.Type == JTokenType.Integer ? (LayerMask)(int)token : new LayerMask { m_Mask = (int?)token["m_Mask"] ?? (int?)token["value"] ?? 0 };
                if (typeof(Object).IsAssignableFrom(objectType))
                {
                    if (token.Type == JTokenType.String) return Resources.Reference((string)token, objectType);
                    if (token.Type == JTokenType.Integer) return Engine.FindById((int)token);
                    if (token is JObject jo)
                    {
                        if (jo["instanceID"] != null && jo.Count == 1) return Engine.FindById((int)jo["instanceID"]);
                        var type = ResolveType(jo, objectType);
                        return type == null ? null : Resources.CreateAsset(type, jo, (string)jo["name"] ?? type.Name);
                    }
                    return null;
                }
                if (token is JObject data)
                {
                    var type = ResolveType(data, objectType);
                    if (type == null) return null;
                    var value = Engine.NewInstance(type);
                    data.Remove("$type");
                    using (var r = data.CreateReader()) serializer.Populate(r, value);
                    return value;
                }
                return null;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                if (value is LayerMask mask) writer.WriteValue(mask.m_Mask);
                else if (value is Object o)
                {
                    writer.WriteStartObject();
                    writer.WritePropertyName("instanceID");
                    writer.WriteValue(o ? o.GetInstanceID() : 0);
                    writer.WriteEndObject();
                }
                else serializer.Serialize(writer, value, value.GetType());
            }
        }
    }
}
