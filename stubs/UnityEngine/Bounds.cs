// Stand-in for UnityEngine.Bounds (the Unity engine is not available here): an axis-aligned box with real results.
using System;
using Newtonsoft.Json;

namespace UnityEngine
{
    [Serializable]
    public struct Bounds : IEquatable<Bounds>
    {
        [SerializeField, JsonProperty("center")] Vector3 _center;
        [SerializeField, JsonProperty("extents")] Vector3 _extents;

        /// <summary>
        /// Unlike Unity's Bounds, nothing here reads or changes the box: there is no center, size,
        /// Contains or Encapsulate.
        /// </summary>
        public Bounds(Vector3 center, Vector3 size) { _center = center; _extents = size * 0.5f; }

        public static bool operator ==(Bounds a, Bounds b) => a._center == b._center && a._extents == b._extents;
        public static bool operator !=(Bounds a, Bounds b) => !(a == b);
        public bool Equals(Bounds o) => _center.Equals(o._center) && _extents.Equals(o._extents);
        public override bool Equals(object o) => o is Bounds b && Equals(b);
        public override int GetHashCode() => _center.GetHashCode() ^ (_extents.GetHashCode() << 2);
        public override string ToString() => "Center: " + _center + ", Extents: " + _extents;
    }
}
