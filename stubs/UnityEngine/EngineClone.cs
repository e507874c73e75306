// Stand-in engine internals (the Unity engine is not available here): Instantiate's deep copy of objects and GameObject hierarchies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class Engine
    {
        // A new instance through its parameterless constructor (any visibility), else uninitialized but registered.
        internal static object NewInstance(Type type)
        {
            try { return Activator.CreateInstance(type, true); }
            catch (MissingMethodException)
            {
                var o = RuntimeHelpers.GetUninitializedObject(type);
                if (o is Object uo) { uo._instanceId = NewInstanceId(); Track(uo); }
                return o;
            }
        }

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original is null || original._destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?._gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (srcGo is null)
            {
                var copy = (Object)NewInstance(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map);
                copy._name = original.name + "(Clone)";
                return copy;
            }
            GameObject clone;
            _noScene++;
            try { clone = CloneTree(srcGo, map); }
            finally { _noScene--; }
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            clone._name = srcGo._name + "(Clone)";
            var t = clone._transform;
            var src = srcGo._transform;
            if (parent is null)
            {
                var s = _building ?? ActiveScene();
                clone._scene = s;
                s.roots.Add(clone);
                t.position = position ?? src.position;
                t.rotation = rotation ?? src.rotation;
            }
            else
            {
                t._parent = parent;
                parent._children.Add(t);
                if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
                else if (worldSpace) { t.position = src.position; t.rotation = src.rotation; }
            }
            Refresh(clone);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var dst = new GameObject(src._name);
            if (src._transform is RectTransform) ToRectTransform(dst);
            dst._activeSelf = src._activeSelf;
            dst.tag = src.tag;
            dst.layer = src.layer;
            map[src] = dst;
            map[src._transform] = dst._transform;
            foreach (var c in src._components)
                if (!(c is Transform) && !c._destroyed) map[c] = Attach(dst, c.GetType());
            foreach (var child in src._transform._children)
            {
                var cc = CloneTree(child._gameObject, map);
                Reparent(cc._transform, dst._transform);
            }
            return dst;
        }

        static bool IsDelegateType(Type t) =>
            typeof(Delegate).IsAssignableFrom(t) || (t.IsArray && IsDelegateType(t.GetElementType()))
            || (t.IsGenericType && Array.Exists(t.GetGenericArguments(), IsDelegateType));

        // Field by field; [NonSerialized] and delegate fields keep the new object's own values.
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            // Fields of every visibility are copied here, [SerializeField] or not. Unity's
            // Instantiate copies only serialized fields, so there private unmarked fields keep
            // their initializer values, while here they take the source's values.
            for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Declared))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsLiteral || IsDelegateType(f.FieldType)) continue;
                    if (TryCloneValue(f.GetValue(src), map, out var v)) f.SetValue(dst, v);
                }
        }

        static bool TryCloneValue(object v, Dictionary<object, object> map, out object result)
        {
            result = v;
            if (v == null || v is string) return true;
            if (v is Object o) { result = map.TryGetValue(o, out var m) ? m : o; return true; }
            var type = v.GetType();
            // A serializable struct of the game's is copied field by field, so its references are mapped too.
            if (type.IsValueType && (type.IsPrimitive || type.IsEnum || !type.IsDefined(typeof(SerializableAttribute), false)
                || (type.Namespace ?? "").StartsWith("System") || (type.Namespace ?? "").StartsWith("UnityEngine"))) return true;
            if (type.IsValueType)
            {
                var boxed = Activator.CreateInstance(type);
                CopyFields(v, boxed, map);
                result = boxed;
                return true;
            }
            // An instance already copied is reused, so two fields sharing one plain object still
            // share one copy here. Unity's serializer gives each field its own copy unless the
            // field is marked [SerializeReference].
            if (map.TryGetValue(v, out var done)) { result = done; return true; }
            if (v is Array a)
            {
                if (a.Rank != 1) { result = a.Clone(); return true; }
                var arr = Array.CreateInstance(type.GetElementType(), a.Length);
                map[v] = arr;
                for (int i = 0; i < a.Length; i++)
                    arr.SetValue(TryCloneValue(a.GetValue(i), map, out var e) ? e : a.GetValue(i), i);
                result = arr;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                map[v] = list;
                foreach (var item in (IList)v) list.Add(TryCloneValue(item, map, out var e) ? e : item);
                result = list;
                return true;
            }
            if (v is IDictionary d && type.IsGenericType)
            {
                var dict = (IDictionary)Activator.CreateInstance(type);
                map[v] = dict;
                foreach (DictionaryEntry entry in d)
                    dict[entry.Key] = TryCloneValue(entry.Value, map, out var e) ? e : entry.Value;
                result = dict;
                return true;
            }
            bool serializable = type.IsDefined(typeof(SerializableAttribute), false);
            if (serializable && !(type.Namespace ?? "").StartsWith("System"))
            {
                var copy = NewInstance(type);
                map[v] = copy;
                CopyFields(v, copy, map);
                result = copy;
                return true;
            }
            return false;
        }
    }
}
