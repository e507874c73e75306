// Stand-in for Entitas' matchers (Entitas is not served by any registry): AllOf/AnyOf/NoneOf over component indices, equal by content so groups are shared.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Entitas {

    public interface IMatcher<TEntity> where TEntity : class, IEntity {
        int[] indices { get; }
        bool Matches(TEntity entity);
    }

    public interface ICompoundMatcher<TEntity> : IMatcher<TEntity> where TEntity : class, IEntity {
        int[] allOfIndices { get; }
        int[] anyOfIndices { get; }
        int[] noneOfIndices { get; }
    }

    public interface INoneOfMatcher<TEntity> : ICompoundMatcher<TEntity> where TEntity : class, IEntity {
    }

    public interface IAnyOfMatcher<TEntity> : INoneOfMatcher<TEntity> where TEntity : class, IEntity {
        INoneOfMatcher<TEntity> NoneOf(params int[] indices);
        INoneOfMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers);
    }

    public interface IAllOfMatcher<TEntity> : IAnyOfMatcher<TEntity> where TEntity : class, IEntity {
        IAnyOfMatcher<TEntity> AnyOf(params int[] indices);
        IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers);
    }

    public class Matcher<TEntity> : IAllOfMatcher<TEntity> where TEntity : class, IEntity {
        int[] _allOfIndices;
        int[] _anyOfIndices;
        int[] _noneOfIndices;
        int[] _indices;
        int _hash;
        bool _isHashCached;
        string _toStringCache;

        public string[] componentNames { get; set; }

        public int[] allOfIndices { get { return _allOfIndices; } }
        public int[] anyOfIndices { get { return _anyOfIndices; } }
        public int[] noneOfIndices { get { return _noneOfIndices; } }

        public int[] indices {
            get {
                if (_indices == null) {
                    _indices = distinct(concat(_allOfIndices, _anyOfIndices, _noneOfIndices));
                }
                return _indices;
            }
        }

        Matcher() {
        }

        public static IAllOfMatcher<TEntity> AllOf(params int[] indices) {
            var matcher = new Matcher<TEntity>();
            matcher._allOfIndices = distinct(indices);
            return matcher;
        }

        public static IAllOfMatcher<TEntity> AllOf(params IMatcher<TEntity>[] matchers) {
            var matcher = (Matcher<TEntity>)AllOf(mergeIndices(matchers));
            matcher.componentNames = namesOf(matchers);
            return matcher;
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params int[] indices) {
            var matcher = new Matcher<TEntity>();
            matcher._anyOfIndices = distinct(indices);
            return matcher;
        }

        public static IAnyOfMatcher<TEntity> AnyOf(params IMatcher<TEntity>[] matchers) {
            var matcher = (Matcher<TEntity>)AnyOf(mergeIndices(matchers));
            matcher.componentNames = namesOf(matchers);
            return matcher;
        }

        IAnyOfMatcher<TEntity> IAllOfMatcher<TEntity>.AnyOf(params int[] indices) {
            _anyOfIndices = distinct(indices);
            clearCaches();
            return this;
        }

        IAnyOfMatcher<TEntity> IAllOfMatcher<TEntity>.AnyOf(params IMatcher<TEntity>[] matchers) {
            if (componentNames == null) {
                componentNames = namesOf(matchers);
            }
            return ((IAllOfMatcher<TEntity>)this).AnyOf(mergeIndices(matchers));
        }

        public INoneOfMatcher<TEntity> NoneOf(params int[] indices) {
            _noneOfIndices = distinct(indices);
            clearCaches();
            return this;
        }

        public INoneOfMatcher<TEntity> NoneOf(params IMatcher<TEntity>[] matchers) {
            if (componentNames == null) {
                componentNames = namesOf(matchers);
            }
            return NoneOf(mergeIndices(matchers));
        }

        public bool Matches(TEntity entity) {
            return (_allOfIndices == null || entity.HasComponents(_allOfIndices))
                && (_anyOfIndices == null || entity.HasAnyComponent(_anyOfIndices))
                && (_noneOfIndices == null || !entity.HasAnyComponent(_noneOfIndices));
        }

        public override bool Equals(object obj) {
            var other = obj as Matcher<TEntity>;
            if (other == null || other.GetHashCode() != GetHashCode()) {
                return false;
            }
            return sameIndices(_allOfIndices, other._allOfIndices)
                && sameIndices(_anyOfIndices, other._anyOfIndices)
                && sameIndices(_noneOfIndices, other._noneOfIndices);
        }

        public override int GetHashCode() {
            if (!_isHashCached) {
                _hash = hashOf(_allOfIndices, 3) ^ hashOf(_anyOfIndices, 307) ^ hashOf(_noneOfIndices, 647);
                _isHashCached = true;
            }
            return _hash;
        }

        public override string ToString() {
            if (_toStringCache == null) {
                var sb = new StringBuilder();
                append(sb, "AllOf", _allOfIndices);
                append(sb, "AnyOf", _anyOfIndices);
                append(sb, "NoneOf", _noneOfIndices);
                _toStringCache = sb.ToString();
            }
            return _toStringCache;
        }

        void clearCaches() {
            _indices = null;
            _isHashCached = false;
            _toStringCache = null;
        }

        void append(StringBuilder sb, string prefix, int[] indexArray) {
            if (indexArray == null) {
                return;
            }
            if (sb.Length > 0) {
                sb.Append(".");
            }
            sb.Append(prefix).Append("(");
            for (int i = 0; i < indexArray.Length; i++) {
                if (i > 0) {
                    sb.Append(", ");
                }
                var index = indexArray[i];
                sb.Append(componentNames != null && index < componentNames.Length ? componentNames[index] : index.ToString());
            }
            sb.Append(")");
        }

        static int hashOf(int[] indexArray, int factor) {
            if (indexArray == null) {
                return 0;
            }
            int hash = factor;
            for (int i = 0; i < indexArray.Length; i++) {
                hash = hash * 31 + indexArray[i];
            }
            return hash ^ indexArray.Length * factor;
        }

        static bool sameIndices(int[] a, int[] b) {
            if (a == null || b == null) {
                return a == b;
            }
            return a.SequenceEqual(b);
        }

        static int[] mergeIndices(IMatcher<TEntity>[] matchers) {
            // This stub flattens every index of every given matcher into one array. Entitas
            // instead requires each given matcher to have exactly one index and throws a
            // MatcherException otherwise; this stub never throws here.
            return matchers.SelectMany(m => m.indices).ToArray();
        }

        static string[] namesOf(IMatcher<TEntity>[] matchers) {
            foreach (var m in matchers) {
                var matcher = m as Matcher<TEntity>;
                if (matcher != null && matcher.componentNames != null) {
                    return matcher.componentNames;
                }
            }
            return null;
        }

        static int[] concat(params int[][] arrays) {
            var list = new List<int>();
            foreach (var a in arrays) {
                if (a != null) {
                    list.AddRange(a);
                }
            }
            return list.ToArray();
        }

        static int[] distinct(int[] indexArray) {
            return indexArray.Distinct().OrderBy(i => i).ToArray();
        }
    }
}
