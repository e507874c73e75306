// Stand-in for UnityEngine.JsonUtility (the Unity engine is not available here): Unity's field rules over Newtonsoft.
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var settings = UnityJson.Settings();
            settings.Formatting = prettyPrint ? Formatting.Indented : Formatting.None;
            if (!(obj is Object)) return JsonConvert.SerializeObject(obj, obj.GetType(), settings);
            // A UnityEngine.Object is written field by field (as a field it would be a reference).
            var serializer = JsonSerializer.Create(settings);
            var contract = (Newtonsoft.Json.Serialization.JsonObjectContract)serializer.ContractResolver.ResolveContract(obj.GetType());
            var o = new JObject();
            foreach (var p in contract.Properties)
            {
                var v = p.ValueProvider.GetValue(obj);
                o[p.PropertyName] = v == null ? JValue.CreateNull() : JToken.FromObject(v, serializer);
            }
            return o.ToString(settings.Formatting);
        }
    }
}
